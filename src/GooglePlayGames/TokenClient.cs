using System;

namespace GooglePlayGames
{
    /// <summary>
    /// This class extracts OAuth token and related information from play games.
    /// It must retrieve the oauth code or access token before the IDToken may be requested.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email for the account associated with the user.
        /// </summary>
        /// <returns>The email.</returns>
        string GetEmail();

        /// <summary>
        /// Gets the oauth access token.
        /// </summary>
        /// <returns>The oauth access token or null if GetOAuthCode has not yet been called.</returns>
        string GetAccessToken();

        /// <summary>
        /// Per the class summary, the OAuth code or access token must be retrieved first. The id
        /// token for serverClientId comes back through idTokenCallback rather than as a return
        /// value.
        /// </summary>
        void GetIdToken(
            string serverClientId,
            Action<String> idTokenCallback);

        /// <summary>
        /// Sets the rationale for asking for the accounts email address. This will be
        /// displayed in the resolution dialog when asking for the account permission.
        /// </summary>
        /// <param name="rationale">Rationale.</param>
        void SetRationale(string rationale);
    }
}
