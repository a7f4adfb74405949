namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Callback for turn based events (creating of a match, firing, etc).
    /// </summary>
    /// <param name="match">The match.</param>
    /// <param name="shouldAutoLaunch">True if the game should
    /// automatically kick off.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
