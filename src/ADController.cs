/*
 * Keeps the screen from sleeping and shows the ad banner at most once, tracked by a static flag.
 */
using UnityEngine;
using Dorrimex.AD;

public class ADController : MonoBehaviour
{
    static bool _isBannerShow = false;

    public void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void ADInit()
    {
        if(!_isBannerShow)
        {
            ADManager.Instance.ShowBanner();
            _isBannerShow = true;
        }
    }
}
