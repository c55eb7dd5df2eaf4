using UnityEngine;

namespace Dorrimex.SDK
{
    /// <summary>
    /// Every SDK log line goes through here, tagged like ADDebug's.
    /// </summary>
    public static class SDKDebug
    {
        /// <summary>
        /// Turning this off silences Log.
        /// </summary>
        public static bool IsDebug = true;

        public static void Log(string msg)
        {
            if (IsDebug == true)
            {
                Debug.Log("<color=yellow>[SDK]</color>\t" + msg);
            }
        }
    }
}
