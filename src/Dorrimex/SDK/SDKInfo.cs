namespace Dorrimex.SDK
{
    /// <summary>
    /// Base of the settings an SDK is started with (IAPInitInfo).
    /// </summary>
    [System.Serializable]
    public class SDKInfo
    {
    }
}
