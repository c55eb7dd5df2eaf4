/*
 * On Awake, keeps its GameObject across scene loads, adds an ADAdMob component, and initializes it
 * with ADConfig.Ins.AppID. Callers reach ads through the static Instance, which stays null until
 * Awake has run.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Dorrimex.Async;
using Dorrimex.Analysis;
using GoogleMobileAds.Api.Mediation.AdColony;
using GoogleMobileAds.Api.Mediation.Vungle;
using Dorrimex.Security;
using GoogleMobileAds.Api.Mediation.UnityAds;

namespace Dorrimex.AD
{
    public class ADManager : MonoBehaviour
    {
        public bool UseAD = false;
        public static ADBase Instance { get; private set; }

        private void Awake()
        {
            CreateSdkInstance();
        }

        private void CreateSdkInstance()
        {
            ADDebug.Log("AD Init.");
            var go = this.gameObject;
            DontDestroyOnLoad(go);

            ADDebug.Log("AD AdMob.");
            Instance = go.AddComponent<ADAdMob>();
            Instance.Init(ADConfig.Ins.AppID);
        }
    }
}
