#if UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
#endif
