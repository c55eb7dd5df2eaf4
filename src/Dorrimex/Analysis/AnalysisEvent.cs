/*
 * String constants naming analytics events, so every sender uses one spelling per event; each
 * value equals its constant's name.
 */
namespace Dorrimex.Event
{
    /// <summary>
    /// Names of analytics events.
    /// </summary>
    public static class AnalysisEvent
    {
        public const string RewardVideo = "RewardVideo";
        public const string DiamondUsed = "DiamondUsed";
        public const string SkinsOutput = "SkinsOutput";
        public const string RandomOutPut = "RandomOutPut";
    }
}
