using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    // This interface allows the real implementation of this plugin to be swapped with a testing/mock implementation.
    internal interface IClientImpl
    {
        /// <summary>
        /// Lets the plugin swap in a test implementation.
        /// </summary>
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}
