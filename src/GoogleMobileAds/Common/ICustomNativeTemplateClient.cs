/*
 * Bridge to a custom native template ad that reads assets by key, lists asset names and reports
 * clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common {
    public interface ICustomNativeTemplateClient {
        string GetTemplateId ();

        byte[] GetImageByteArray (string key);

        List<string> GetAvailableAssetNames ();

        string GetText (string key);

        void PerformClick (string assetName);

        void RecordImpression ();
    }
}
