namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        // Invoked when an ad request successfully loaded an ad.
        void FireAdLoaded();

        // Invoked when an ad request failed to load an ad.
        void FireAdFailedToLoad(string message);

        // Invoked when an ad is clicked and a full screen view is about to display.
        void FireAdOpened();

        // Invoked when the full screen view is about to close.
        void FireAdClosing();

        // Invoked when the full screen view has closed.
        void FireAdClosed();

        // Invoked when an ad click causes the user to exit the application.
        void FireAdLeftApplication();
    }
}
