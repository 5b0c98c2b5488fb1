namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Encapsulate the results of a purchase operation.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product identifier on Google Play or iTunes store.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
