#if UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
#endif
