namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for custom IAP implementations.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The product ID requested by GMA SDK.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Sets the resolution for the purchase.
        /// </summary>
        /// <param name="resolution">Purchase resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
