/*
 * Callbacks fired across an ad's life: loaded or failed, opened, closing, closed, left the app.
 */
namespace GoogleMobileAds.Common
{   
    interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
