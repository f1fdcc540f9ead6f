namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implemented by the game to handle purchases started from an ad.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Invoked when a valid purchase attempt from the ad is detected.
        /// </summary>
        /// <param name="purchase">An object encapsulating the purchase attempt.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
