namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Initialization status for the current client instance.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// No errors during initialization.
        /// </summary>
        Success = 0,

        /// <summary>
        /// There's a newer version of Google Play Services available.
        /// </summary>
        VersionUpdateRequired = 1,

        /// <summary>
        /// There were internal client errors during initialization.
        /// </summary>
        InternalError = 2
    }
}
