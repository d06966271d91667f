namespace GoogleMobileAds.Common {
    /// <summary>
    /// Listener responding to ad events.
    /// </summary>
    internal interface IAdListener {
        /// <summary>
        /// Handles ad loaded event.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Handles ad failed to load event.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Handles ad opened event.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Handles ad closing event.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Handles ad closed event.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Handles ad leaving application event.
        /// </summary>
        void FireAdLeftApplication();
    }
}
