namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Alternative to the custom processor. The game supplies the store key, validates product IDs
    /// and receives completed results.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {

        /// <summary>
        /// Gets the android public key that identifies uniquely the game on the google play store.
        /// </summary>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Check a specific product ID's validity.
        /// </summary>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets called upon receiving the result of a completed purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
    }
}
