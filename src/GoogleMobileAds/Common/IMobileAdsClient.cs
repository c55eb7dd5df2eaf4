#if UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR
namespace GoogleMobileAds.Common {
    public interface IMobileAdsClient {
        void Initialize (string appId);

        void SetApplicationVolume (float volume);

        void SetApplicationMuted (bool muted);

        void SetiOSAppPauseOnBackground (bool pause);
    }
}
#endif
