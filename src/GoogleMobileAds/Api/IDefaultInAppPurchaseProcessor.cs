namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for default IAP handling.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Process GMA SDK completed IAP transaction.
        /// </summary>
        /// <param name="result">User purchased IAP.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Checks if GMA SDK requested IAP is valid.
        /// </summary>
        /// <returns><c>true</c>, if it is valid <c>false</c> if it is not valid.</returns>
        /// <param name="sku">Stock Keeping Unit/Product Id requested by the SDK.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Get android public key to validate purchase if using the default in-app purchase flow.
        /// </summary>
        /// <value>Android public key.</value>
        string AndroidPublicKey { get; }
    }
}
