namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // This interface provides an abstraction for various clients that can be used to interact with
    // platform specific native code.
    internal interface IBannerClient
    {
        // Occurs when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when the user is about to return to the application after clicking on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when an ad leaves the application (e.g., to go to the browser).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create a banner view with a specified ad size and position on the screen.
        void CreateBannerView(
            string adUnitId, AdSize adSize, AdPosition position);

        // Loads a new ad.
        void LoadAd(AdRequest request);

        // Shows the banner view on the screen.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys the banner view and releases the ad.
        void DestroyBannerView();
    }
}
