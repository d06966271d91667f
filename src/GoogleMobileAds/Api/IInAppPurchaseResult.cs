namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Allows purchase to be claimed or canceled.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Signals that the purchase was completed, and releases the purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// The SKU for the purchased product.
        /// </summary>
        string ProductId { get; }
    }
}
