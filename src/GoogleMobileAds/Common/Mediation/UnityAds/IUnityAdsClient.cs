#if UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR
namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        void SetGDPRConsentMetaData(bool consent);
    }
}
#endif
