namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface that should be implemented to process In-App purchase requests
    /// from within an Ad.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// This method is called when the user has completed the purchase steps from
        /// within AdMob's overlay.
        /// </summary>
        /// <param name="result">Get access to product information from this.
        /// After the transaction is completed, you should either call FinishPurchase to
        /// claim the purchase, or CancelPurchase to release it.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Invoked by AdMob to check if the in-app purchase handler can process 
        /// the requested product id. Return false if not, the ad overlay will be closed
        /// and an error will be displayed to the user.
        /// </summary>
        /// <param name="sku">The product id requested for purchase (Google Play), or
        /// the product id named in iTunes connect for an In-App purchase item.</param>
        /// <returns>true is the product can be processed, or false if not (the ad
        /// overlay will close and an error displayed).</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Invoked by AdMob when attempting to resume a purchase. If the SKU is indeed
        /// valid for an in-app purchase handler, it will be expecting this. This lets the
        /// handler access your public key which may be needed for the purchase verification
        /// callback. See the Unity Plugin demos for examples.
        /// </summary>
        string AndroidPublicKey
        {
            get;
        }
    }
}
