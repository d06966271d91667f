namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;

    internal interface IGoogleMobileAdsBannerClient {
        /// <summary>
        /// Creates a banner view.
        /// </summary>
        /// <param name="adUnitId">A valid ad unit ID.</param>
        /// <param name="adSize">Size of the ad.</param>
        /// <param name="position">Position on the screen.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an ad.
        /// </summary>
        /// <param name="request">An ad request to load an ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner view on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the ad and frees all held resources.
        /// </summary>
        void DestroyBannerView();
    }
}
