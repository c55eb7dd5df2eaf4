/*
 * Sets up Google Play purchasing: on Awake it copies the app ID, public key and every product from
 * the IAPConfig singleton into a fresh init info, then passes it to the inherited Init.
 */
using UnityEngine;
using System;
using Dorrimex.SDK;
using Dorrimex.IAP;

namespace Dorrimex.IAP
{
    public class IAPGooglePlay : IAPAndroidBase
    {
        private void Awake()
        {
            IAPInitInfoGooglePlay info = new IAPInitInfoGooglePlay();

            info.AppID = IAPConfig.Ins.AppID;
            info.Base64EncodedPublicKey = IAPConfig.Ins.Base64EncodedPublicKey;

            for (int i = 0; i < IAPConfig.Ins.Products.Count; i++)
            {
                var p = IAPConfig.Ins.Products[i];
                info.Products.Add(p);
            }

            // The completion callback ignores the result.
            this.Init(info,(bool ret)=> { });
        }
    }

    [System.Serializable]
    public class IAPInitInfoGooglePlay : IAPInitInfo
    {
        public string AppID = string.Empty;
        public string Base64EncodedPublicKey = string.Empty;
    }
}
