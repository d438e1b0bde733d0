namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A completed purchase handed to the default processor. FinishPurchase tells the app to
    /// complete it.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product id identifying the product being purchased.
        /// </summary>
        /// <returns>The product id.</returns>
        string ProductId { get; }

        /// <summary>
        /// Tells the app to complete this purchase.
        /// </summary>
        void FinishPurchase();
    }

    /// <summary>
    /// Outcome a custom processor reports through RecordResolution.
    /// </summary>
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }

    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product id identifying the product being purchased.
        /// </summary>
        /// <returns>The product id.</returns>
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// App-supplied handler for the custom flow. The purchase passed in reports its outcome through
    /// RecordResolution.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Default flow. IsValidPurchase screens a SKU, and completed purchases arrive at
    /// ProcessCompletedInAppPurchase.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        /// <summary>
        /// The optional android key to verify purchases.
        /// </summary>
        /// <returns>The Android app's public key.</returns>
        string AndroidPublicKey { get; }
    }
}
