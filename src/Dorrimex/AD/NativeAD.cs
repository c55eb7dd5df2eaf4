/*
 * Declares NativeAD, a plain class with no fields or methods.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace Dorrimex.AD
{
    public class NativeAD
    {

    }
}
