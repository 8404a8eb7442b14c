using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Only skus for which IsValidPurchase returns true reach ProcessCompletedInAppPurchase.
    /// AndroidPublicKey must be null when the custom processor is used.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Callback invoked when the result of a purchase is known.
        /// </summary>
        /// <param name="result">The result of the purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if the given sku is a valid registered purchase.
        /// </summary>
        /// <param name="sku">The sku for the purchase.</param>
        /// <returns>A value indicating if the purchase is valid. Return true to
        /// trigger the call to ProcessCompletedInAppPurchase.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Returns the Android Market public key.
        /// </summary>
        /// <remarks>
        /// The Android public key associated with the in-app purchase.
        /// This may be null if no in-app purchase is available,
        /// and must be null if a custom in-app purchase is used.
        /// </remarks>
        string AndroidPublicKey { get; }
    }
}
