namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
#if UNITY_ANDROID && GPG_REAL_API
    using GooglePlayGames.Native;
#endif
    using GooglePlayGames.BasicApi.Quests;
    using GooglePlayGames.BasicApi.Events;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.BasicApi.Nearby;

    /// <summary>
    /// Access for token information.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email used for authentication, or null if email
        /// scope wasn't requested.
        /// </summary>
        /// <remarks>
        /// Returns the email used for authentication, or null if this
        /// scope wasn't requested. This will be the email associated
        /// with the current player's account, and may not be the primary
        /// email address.
        /// </remarks>
        /// <returns>The email.</returns>
        string GetEmail();

        /// <summary>
        /// Fetches the email address associated with the currently authenticated account.
        /// </summary>
        void GetEmail(System.Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Gets the access token (deprecated authentication method), or null
        /// if not authenticated.
        /// </summary>
        string GetAccessToken();

        /// <summary>
        /// Fetch the OpenID Connect identity token, or returns null if not available.
        /// </summary>
        /// <param name="serverClientId">Server-side OAuth client ID.</param>
        /// <param name="idTokenCallback">Id token callback.</param>
        void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);

        /// <summary>
        /// Sets a rationale -- an explanation to the user for why certain scopes are being requested.
        /// </summary>
        /// <param name="rationale">Rationale.</param>
        void SetRationale(string rationale);
    }

    /// <summary>
    /// A common set of functionality shared by all platform implementations.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Create the platform-specific configuration object.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
        CreatePlatformConfiguration();

        /// <summary>
        /// Create the TokenClient object associated with this instance.
        /// </summary>
        /// <returns>The token client.</returns>
        /// <param name="playerId">Player identifier.</param>
        /// <param name="reset">If set to <c>true</c>, cached token information should be cleared.</param>
        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// Gets the player's stats.
        /// </summary>
        /// <param name="apiClientPtr">API client pointer.</param>
        /// <param name="callback">Callback.</param>
        void GetPlayerStats(System.IntPtr apiClientPtr,
            System.Action<CommonStatusCodes, PlayerStats> callback);
    }

    internal delegate void ReportProgress(string id, double progress,
                     System.Action<bool> callback);
}
