/*
 * Enumerates gender choices: Unknown, Male or Female.
 */
namespace GoogleMobileAds.Api
{
    using UnityEngine;

	public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
