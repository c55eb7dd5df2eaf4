using UnityEngine;

namespace Dorrimex.Security
{
    public static class MarkupExtension
    {
        /// <summary>
        /// Wraps the text in a rich-text colour tag, as Extend.ToHtmlColorStr does.
        /// </summary>
        public static string ToMarkup(this string str, Color color)
        {
            return string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(color), str);
        }
    }
}
