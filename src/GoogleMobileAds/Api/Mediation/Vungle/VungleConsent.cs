#if UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR

using GoogleMobileAds.Common;
using GoogleMobileAds.Common.Mediation.Vungle;
using UnityEngine;

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public enum VungleConsent
    {
        UNKNOWN,
        ACCEPTED,
        DENIED
    }
}
#endif
