namespace GoogleMobileAds.Api
{
    using UnityEngine;

    /// <summary>
    /// Represents the positions on the screen where banner ads can be located.
    /// 
    /// This class is needed for the constructor of Ads.
    /// </summary>
    public enum AdPosition
    {
        Top,
        /// <summary>
        /// The home screen banner uses Bottom.
        /// </summary>
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
