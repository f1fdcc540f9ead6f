using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a banner view. Events report loading and user interaction, and the methods
    /// create, load, show, hide and destroy the view.
    /// </summary>
    internal interface IBannerClient
    {
        // Raised when an ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
