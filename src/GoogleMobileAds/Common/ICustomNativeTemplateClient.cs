using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a loaded custom native template ad. Keys for GetImageByteArray, GetText and
    /// PerformClick come from GetAvailableAssetNames.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        // Returns the ID associated with the CustomNativeTemplateAd.
        string GetTemplateId();

        // Returns the image asset associated with the specified key in the format of a byte array.
        byte[] GetImageByteArray(string key);

        // Returns a list of asset names which are available for this ad.
        List<string> GetAvailableAssetNames();

        // Returns the native template's string asset associated with the specified key.
        string GetText(string key);

        // Performs a click action on the given asset.
        void PerformClick(string assetName);

        // Records an impression on a native template ad.
        void RecordImpression();
    }
}
