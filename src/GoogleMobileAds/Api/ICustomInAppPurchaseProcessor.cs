namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for custom IAP handlers.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Process Google Mobile Ads SDK generated IAP.
        /// </summary>
        /// <param name="purchase">In-App purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
