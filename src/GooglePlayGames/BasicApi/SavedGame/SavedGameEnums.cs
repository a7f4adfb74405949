namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Status codes returned from the API calls. These are defined
    /// as the same values as their respective Request objects that
    /// are returned from the native calls.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The call succeeded.
        /// </summary>
        Success = /* CliHelpers.ResponseStatus.VALID */ 1,

        /// <summary>
        /// The call timed out.
        /// </summary>
        TimeoutError = /* CliHelpers.ResponseStatus.TIMEOUT */ -1,

        /// <summary>
        /// The server or client had an internal error.
        /// </summary>
        InternalError = /* CliHelpers.ResponseStatus.ERROR_* */ -2,

        /// <summary>
        /// The player tried to make a call before authenticating.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// Some of the input was not valid.
        /// </summary>
        BadInputError = -4
    }

    /// <summary>
    /// Status returned on an interactive request. These calls (ShowSelectUI)
    /// have additional valid statuses since they rely on user input that is
    /// beyond the developers control.
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// The user selected a save successfully.
        /// </summary>
        SavedGameSelected = /* CliHelpers.ResponseStatus.VALID */ 1,

        /// <summary>
        /// The player closed the UI without selecting a save.
        /// </summary>
        UserClosedUI = /* CliHelpers.ResponseStatus.USER_INTERACTION_REQUIRED */ 2,

        /// <summary>
        /// The server or client had an internal error.
        /// </summary>
        InternalError = /* CliHelpers.ResponseStatus.ERROR_* */ -1,

        /// <summary>
        /// The server or client had an timeout error (rare on this
        /// interactive call).
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// The player tried to make a call before authenticating.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// Some of the input was not valid.
        /// </summary>
        BadInputError = -4
    }

    /// <summary>
    /// Abstraction of resolving conflicts during OpenWithCallback.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Commits the requested resolution back to the cloud backend.
        /// If there are no more conflicts, this will return the result
        /// via the callback method.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    /// <summary>
    /// Strategy for resolving conflicts automatically (i.e. helpers that do
    /// not prompt the user for input).
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Use the last write wins strategy. When a conflict is encountered,
        /// the data with the longest playtime is chosen. If there is a tie,
        /// "unmerged" is choosen.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Choose the original data, discarding the unmerged data.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Choose the unmerged data, discarding the original data.
        /// </summary>
        UseUnmerged = 2,
    }
}
