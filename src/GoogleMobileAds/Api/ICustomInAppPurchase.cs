using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// One custom purchase handed to the processor. RecordResolution reports how it ended, using
    /// PurchaseResolutionType.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Returns a product ID.
        /// </summary>
        /// <remarks>
        /// Returns the SKU or product ID associated to the in-app purchase. This cannot be null.
        /// </remarks>
        string ProductId { get; }

        /// <summary>
        /// Records the in-app purchase resolution type.
        /// </summary>
        /// <param name="resolution">The callback for the in-app purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Implemented by the game to handle custom purchases as they complete.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Callback for processing an in-app purchase.
        /// </summary>
        /// <param name="purchase">Completed purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
