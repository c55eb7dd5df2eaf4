/*
 * Sends each ad command to a Java-side object through AndroidHelper, and takes the results back as
 * strings in the public OnJava methods. A result code equal to CODE_SUCCESS counts as success; any
 * other string, including CODE_FAIL, counts as failure. The results go to the ADBase callback
 * fields, so the Java side must call these methods for OnBanner, OnInterstitial, OnIntegral,
 * OnVideo or OnRewardVideo to fire. The Java object reports init through OnJavaInit, and only a
 * success result sets up the banner, interstitial and rewarded video.
 */
using System;
using Dorrimex.CrossPlatform;

namespace Dorrimex.AD
{
    public class ADAndroidBase : ADBase
    {
        private AndroidHelper _androidHelper;

        protected AndroidHelper AndroidHelper
        {
            get
            {
                // Created on first use from ADGlobal.DefaultADPackageName and "getInstance", and
                // then reused for every call.
                return _androidHelper ?? (_androidHelper = new AndroidHelper(ADGlobal.DefaultADPackageName, "getInstance"));
            }
        }
        public const string CODE_SUCCESS = "0";
        public const string CODE_FAIL = "-1";

        #region Receive
        public void OnJavaInit(string msg)
        {
            // "0" gives true; "-1", an empty string or any other text gives false.
            OnInit(msg == CODE_SUCCESS);
        }

        public void OnJavaShowBanner(string msg)
        {
            OnBanner(msg == CODE_SUCCESS);
        }

        public void OnJavaShowInterstitial(string msg)
        {
            OnInterstitial(msg == CODE_SUCCESS);
        }

        public void OnJavaShowIntegral(string msg)
        {
            // Expects "code_count". For example, "0_5" gives success true and hit 5. Without an
            // underscore parts[1] throws, and a non-numeric count throws FormatException.
            string[] parts = msg.Split('_');
            bool success = parts[0] == CODE_SUCCESS;
            int hit = Convert.ToInt32(parts[1]);
            OnIntegral(success, hit);
        }

        public void OnJavaShowVideo(string msg)
        {
            OnVideo(msg == CODE_SUCCESS);
        }

        public void OnJavaShowRewardedVideo(string msg)
        {
            OnRewardVideo(msg == CODE_SUCCESS);
        }
        #endregion

        #region Send
        public override void Init(string appID)
        {
            // ADBase.Init is empty, so the base call adds nothing before the "init" call.
            base.Init(appID);
            ADDebug.Log("init");
            AndroidHelper.Invoke("init", appID);
        }

        public override void OnInit(bool success)
        {
            // A failed init configures nothing, and the later Show calls reach an object that has
            // no unit IDs set.
            if (success)
            {
                // ADLocation is cast to ShowLocType by its numeric value.
                SetBanner(ADConfig.Ins.BannerID, (ShowLocType)ADConfig.Ins.BannerLocation);
                SetInterstitial(ADConfig.Ins.InterstitialID);
                SetRewardedVideo(ADConfig.Ins.RewardedVideoID);
            }
        }

        public override void SetBanner(string unitID, ShowLocType location = ShowLocType.Bottom)
        {
            // The location is sent as its integer value.
            AndroidHelper.Invoke("setBanner", unitID, (int)location);
        }

        public override void ShowBanner()
        {
            AndroidHelper.Invoke("showBanner");
        }

        public override void OnShowBanner(bool success)
        {
            OnBanner(success);
        }

        public override void SetInterstitial(string unitID)
        {
            AndroidHelper.Invoke("setInterstitial", unitID);
        }

        public override void ShowInterstitial()
        {
            AndroidHelper.Invoke("showInterstitial");
        }

        public override void SetIntegral(string unitID)
        {
            AndroidHelper.Invoke("setIntegral", unitID);
        }

        public override void ShowIntegral()
        {
            AndroidHelper.Invoke("showIntegral");
        }

        public override void SetVideo(string unitID)
        {
            AndroidHelper.Invoke("setVideo", unitID);
        }

        public override void ShowVideo()
        {
            AndroidHelper.Invoke("showVideo");
        }

        public override void SetRewardedVideo(string unitID)
        {
            AndroidHelper.Invoke("setRewardedVideo", unitID);
        }

        /// <summary>
        /// The callback becomes OnRewardVideo, which OnJavaShowRewardedVideo invokes with the result.
        /// </summary>
        public override void ShowRewardedVideo(Action<bool> callback)
        {
            OnRewardVideo = callback;
            AndroidHelper.Invoke("showRewardedVideo");
        }
        #endregion
    }
}
