/*
 * Base MonoBehaviour for ad backends, with no-op virtual methods that a backend overrides for the
 * formats it supports. The result callbacks are public Action fields that start as empty
 * delegates, so invoking them with no listener attached does nothing. They throw only if something
 * sets them to null. The readiness checks report true unless overridden.
 */
using Dorrimex.Security;
using Dorrimex.CrossPlatform;
using System;
using UnityEngine;

namespace Dorrimex.AD
{
    public class ADBase : MonoBehaviour
    {
        /// <summary>
        /// Backends check this together with the matching ADConfig.RemoveAD flag before loading or
        /// showing a format.
        /// </summary>
        public cBool RemoveAD { get; set; }

        public virtual void Init(string appID) { }

        public virtual void OnInit(bool success) { }

        public virtual void SetBanner(string unitID, ShowLocType location = ShowLocType.Bottom) { }

        public Action<bool> OnBanner = delegate { };
        public virtual void ShowBanner() { }

        public virtual void OnShowBanner(bool success) { this.OnBanner(success); }

        public virtual void SetInterstitial(string unitID) { }

        public virtual void LoadInterstitial(Action onDone = null) { }

        /// <summary>
        /// Defaults to true, so callers treat a backend without interstitial support as ready.
        /// </summary>
        public virtual bool IsInterstitialReady() { return true; }

        public Action<bool> OnInterstitial = delegate { };
        public virtual void ShowInterstitial() { }

        public virtual void StopInterstitial() { }

        public virtual void SetIntegral(string unitID) { }

        public virtual void LoadIntegral(Action onDone = null) { }

        public virtual bool IsIntegralReady() { return true; }

        public Action<bool, int> OnIntegral = delegate { };
        public virtual void ShowIntegral() { }

        public virtual void SetVideo(string unitID) { }

        public virtual void LoadVideo(Action onDone = null) { }

        public virtual bool IsVideoReady() { return true; }

        public Action<bool> OnVideo = delegate { };
        public virtual void ShowVideo() { }

        public virtual void SetRewardedVideo(string unitID) { }

        public virtual void LoadRewardedVideo(Action callback = null) { }

        public virtual bool IsRewardedVideoReady() { return true; }

        /// <summary>
        /// Replaced on each ShowRewardedVideo call. It receives true when a reward is granted.
        /// </summary>
        public Action<bool> OnRewardVideo = delegate { };
        public Action OnRewardVideoLoaded = delegate { };
        public Action OnRewardVideoClosed = delegate { };
        public Action OnRewardVideoLoadFailed = delegate { };
        /// <summary>
        /// The getter-only auto-property has no backing assignment, so it is false unless
        /// overridden.
        /// </summary>
        public virtual bool IsShowing { get; }

        public virtual void ShowRewardedVideo(Action<bool> callback) { }

        public virtual void StopRewardedVideo() { }

        public void AAID()
        {
            // Only logs the advertising ID, the tracking flag and any error. Nothing is stored or
            // returned.
            Application.AdvertisingIdentifierCallback callback = delegate (string advertisingId, bool trackingEnabled, string error)
            {
                ADDebug.Log("AAID ".ToMarkup(Color.blue) + advertisingId + " " + trackingEnabled + " " + error);
            };
            Application.RequestAdvertisingIdentifierAsync(callback);
        }
    }
}
