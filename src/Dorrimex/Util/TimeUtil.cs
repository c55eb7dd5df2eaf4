using UnityEngine;

namespace Dorrimex.Util
{
    public static class TimeUtil
    {
        /// <summary>
        /// Whole seconds as "mm:ss", or "hh:mm:ss" from one hour up: 75 gives "01:15", 5400 gives "01:30:00".
        /// </summary>
        public static string ToTimeString(float seconds)
        {
            int total = Mathf.Max(0, (int)seconds);
            int h = total / 3600;
            int m = total % 3600 / 60;
            int s = total % 60;
            if (h > 0)
            {
                return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
            }
            return string.Format("{0:00}:{1:00}", m, s);
        }
    }
}
