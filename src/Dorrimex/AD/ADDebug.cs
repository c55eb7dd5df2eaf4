/*
 * Wraps Debug.Log with a colored "[AD]" prefix in Unity rich text. Every method writes only while
 * IsDebug is true.
 */
using Dorrimex.Util;
using UnityEngine;
namespace Dorrimex.AD
{
    public static class ADDebug
    {
        public static bool IsDebug = true;
        public static void Log(string msg)
        {
            if (IsDebug == true)
            {
                Debug.Log("<color=yellow>[AD]</color>\t" + msg);
            }
        }

        public static void Warning(string msg)
        {
            if (IsDebug == true)
            {
                Debug.Log("<color=yellow>[AD]</color>\t" + msg);
            }
        }

        /// <summary>
        /// Errors use a red prefix, and they go through Debug.Log like the other two methods.
        /// </summary>
        public static void Error(string msg)
        {
            if (IsDebug == true)
            {
                Debug.Log("<color=red>[AD]</color>\t" + msg);
            }
        }
    }
}
