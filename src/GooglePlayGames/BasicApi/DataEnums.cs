namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard time span.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// The daily.
        /// </summary>
        Daily = 1,
        /// <summary>
        /// The weekly.
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// The all time.
        /// </summary>
        AllTime = 3,
    }

    /// <summary>
    /// Leaderboard collection.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public.
        /// </summary>
        Public = 1,
        /// <summary>
        /// The social.
        /// </summary>
        Social = 2,
    }

    /// <summary>
    /// Leaderboard start.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// The top scores.
        /// </summary>
        TopScores = 1,
        /// <summary>
        /// The player centered.
        /// </summary>
        PlayerCentered = 2,
    }

    /// <summary>
    /// Specifies the source of the data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// The cached data or default if not available.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Requests to the network and updates the cache
        /// with the fresh data.
        /// </summary>
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Callback for an incoming multiplayer invitation. shouldAutoAccept tells the handler whether
    /// the invitation should be accepted without prompting the player, as MatchDelegate's flag does
    /// for launching a match.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
             GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
