using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Grant the item before calling FinishPurchase; without that call the transaction is canceled.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product identifier which represents an item to be purchased.
        /// In the Google Play Developer Console, this is the Product ID.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Call this function to let the providers know that the game gave the reward to the user. Otherwise the transaction will be canceled and the user won't get charged.
        /// </summary>
        void FinishPurchase();
    }
}
