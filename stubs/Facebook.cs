// Stands in for the Facebook SDK (Facebook.Unity): no network here; a shared link is recorded.
using System;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public static class FB
    {
        /// <summary>
        /// The link of the last ShareLink call, null before any.
        /// </summary>
        public static Uri LastSharedLink { get; private set; }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            LastSharedLink = contentURL;
        }
    }
}
