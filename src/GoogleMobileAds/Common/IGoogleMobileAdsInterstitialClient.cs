namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;

    internal interface IGoogleMobileAdsInterstitialClient {
        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an interstitial ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Signals that the ad is loaded and ready to be displayed.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows interstitial ad on the screen.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys an interstitial.
        /// </summary>
        void DestroyInterstitial();

        /// <summary>
        /// Sets Handler for In-App purchases, so that Ad can later verify whether 
        /// it can process it or not.
        /// </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
