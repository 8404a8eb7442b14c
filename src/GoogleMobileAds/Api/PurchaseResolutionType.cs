using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible resolutions of an in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure comes first, so the default value is a failure, not a success.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
