namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;
    
    internal interface IInAppPurchaseListener {
        /// <summary>
        /// Invoked on purchase completion.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether Ad can process purchase SKU.
        /// </summary>
        bool FireIsValidPurchase(string sku);
    }
}
