/*
 * Holds ad unit IDs, mediation IDs, sharing text and ad-removal switches as a MonoBehaviour loaded
 * once from Resources. The constructor sets defaults: empty strings, banner at the bottom, and
 * banner and interstitial removal switched on. Values serialized in the loaded asset take
 * precedence over these defaults. Callers reach the config only through Ins.
 */
using UnityEngine;
using Dorrimex.Util;

namespace Dorrimex.AD
{
    public class ADConfig : MonoBehaviour
    {
        private static ADConfig _ins;
        /// <summary>
        /// RemoveADRewardedVideo is not set here, so it stays false, and rewarded videos keep
        /// running for players whose ads are removed unless the asset says otherwise.
        /// </summary>
        protected ADConfig()
        {
            PackageName = string.Empty;
            StoreAppID = string.Empty;
            AppID = string.Empty;
            BannerID = string.Empty;
            BannerLocation = ADLocation.Bottom;
            InterstitialID = string.Empty;
            IntegralID = string.Empty;
            VideoID = string.Empty;
            RewardedVideoID = string.Empty;
            VungleIntersitialID = string.Empty;
            VungleRewardedVideoID = string.Empty;
            AdColonyUserID = string.Empty;
            AdColonyIntersitialZoneID = string.Empty;
            AdColonyRewardedVideoZoneID = string.Empty;
            ShareTitle = string.Empty;
            ShareDesc = string.Empty;
            ShareUrl = string.Empty;
            RemoveADBanner = true;
            RemoveADInterstitial = true;
            DefaultADPackageName = "com.Dorrimex.AD.ADManager";
        }

        public string PackageName;
        public string StoreAppID;
        public string AppID;

        public string BannerID;
        /// <summary>
        /// Read as whole pixels by ADAdMob.SetBanner: the fractional part of each component is cut
        /// off.
        /// </summary>
        public Vector2 BannerSize;
        public ADLocation BannerLocation;
        public string InterstitialID;
        public string IntegralID;
        public string VideoID;
        public string RewardedVideoID;
        public bool RemoveADRewardedVideo;

        public string VungleIntersitialID;
        public string VungleRewardedVideoID;

        public string AdColonyUserID;
        public string AdColonyIntersitialZoneID;
        public string AdColonyRewardedVideoZoneID;

        public string ShareTitle;
        [Multiline]
        public string ShareDesc;
        [Multiline]
        public string ShareUrl;
        public bool RemoveADBanner;
        public bool RemoveADInterstitial;
        [Multiline]
        public string DefaultADPackageName;
        #region Static
        public static ADConfig Ins
        {
            get
            {
                if (_ins == null)
                {
                    // Loaded lazily on first access. If "ADConfig_Android" is missing, _ins stays
                    // null and the next access tries the load again.
                    _ins = Resources.Load<ADConfig>("ADConfig_Android");
                }
                return _ins;
            }
        }
        #endregion

        #region Property
        public string AppMarketUrl
        {
            get
            {
                return string.Format("market://details?id={0}", PackageName);
            }
        }
        #endregion
    }
}
