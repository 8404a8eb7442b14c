using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A known purchase outcome. FinishPurchase marks it processed once it has been handled.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Returns a product ID.
        /// </summary>
        /// <remarks>
        /// Returns the SKU or product ID associated to the in-app purchase. This cannot be null.
        /// </remarks>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase and marks it as processed.
        /// </summary>
        void FinishPurchase();
    }
}
