// Stands in for the Google Mobile Ads mediation extras (GoogleMobileAds.Api.Mediation.*): the
// settings the game hands to AdColony, Vungle and Unity Ads through an ad request. No network
// reads them here; they are kept in Extras.

namespace GoogleMobileAds.Api.Mediation.AdColony
{
    public class AdColonyMediationExtras : MediationExtras
    {
        public void SetUserId(string userId) { Extras["user_id"] = userId; }

        public void SetZoneId(string zoneId) { Extras["zone_id"] = zoneId; }

        public void SetShowPrePopup(bool showPrePopup) { Extras["show_pre_popup"] = showPrePopup.ToString(); }

        public void SetShowPostPopup(bool showPostPopup) { Extras["show_post_popup"] = showPostPopup.ToString(); }

        public void SetTestMode(bool testMode) { Extras["test_mode"] = testMode.ToString(); }

        public void SetGDPRRequired(bool gdprRequired) { Extras["gdpr_required"] = gdprRequired.ToString(); }

        public void SetGDPRConsentString(string consent) { Extras["gdpr_consent_string"] = consent; }
    }
}

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public class VungleInterstitialMediationExtras : MediationExtras
    {
        public void SetAllPlacements(string[] placements) { Extras["all_placements"] = string.Join(",", placements); }
    }

    public class VungleRewardedVideoMediationExtras : MediationExtras
    {
        public void SetAllPlacements(string[] placements) { Extras["all_placements"] = string.Join(",", placements); }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        /// <summary>
        /// The consent last handed to Unity Ads.
        /// </summary>
        public static bool GDPRConsent { get; private set; }

        public static void SetGDPRConsentMetaData(bool consent)
        {
            GDPRConsent = consent;
        }
    }
}
