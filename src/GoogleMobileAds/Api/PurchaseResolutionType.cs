namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Purchase resolution for custom IAP processors when using a custom IAP implementation.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is member zero, so an unassigned value reads as Failure.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
