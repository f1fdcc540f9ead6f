using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handed to ICustomInAppPurchaseProcessor. The game reports how the purchase ended through
    /// RecordResolution.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product identifier which represents an item to be purchased.
        /// In the Google Play Developer Console, this is the Product ID.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Initiates the resolution of the request with the given
        /// PurchaseResolutionType.
        /// </summary>
        /// <param name="resolution">The resolution of the request.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
