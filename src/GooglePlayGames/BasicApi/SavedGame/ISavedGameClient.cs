namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Listener for when one or more conflict happen during a Open operation with
    /// automatic conflict resolution turned off.
    /// </summary>
    /// <param name="resolver">Resolver object.</param>
    /// <param name="original">Original saved game state.</param>
    /// <param name="originalData">Original saved game data.</param>
    /// <param name="unmerged">Proposed unmerged state.</param>
    /// <param name="unmergedData">Proposed unmerged data.</param>
    public delegate void ConflictCallback(IConflictResolver resolver,
        ISavedGameMetadata original, byte[] originalData,
        ISavedGameMetadata unmerged, byte[] unmergedData);

    /// <summary>
    /// Interface to saved game functionality.
    /// </summary>
    public interface ISavedGameClient
    {
        /// <summary>
        /// Opens a save game with a particular filename and set of options. If the saved game is already
        /// in a conflicted state or is new, will return a consistent metadata with the current
        /// conflict resolved by opportunistically and atomically taking the longest playtime.
        /// If the saved game does not exist, a new one will be created.
        /// </summary>
        /// <param name="filename">Filename of the saved game.</param>
        /// <param name="source">Where to read the data from.</param>
        /// <param name="resolutionStrategy">Strategy to resolve conflicting save games automatically.</param>
        /// <param name="callback">Callback invoked with results.</param>
        /// <remarks>The <paramref name="resolutionStrategy"/> parameter is an enum to select
        /// a conflict resolution strategy. The supported values are:
        /// <list type="bullet">
        /// <item><term>Longest Playtime.</term><description>Ties will be broken, first, by the biggest
        /// change, and then the tie will be deemed unresolvable and will cause an error to be returned.</description>
        /// </item>
        /// </list>
        /// If no strategy is provided, the default strategy from the SavedGameClientConfiguration is used.
        /// 
        /// If the game does
        /// not know what to do with a conflict, the <seealso cref="OpenWithManualConflictResolution"/> is provided.
        /// This method is not intended to do app specific merge behavior. For that use the
        /// <seealso cref="OpenWithManualConflictResolution"/> call.
        ///</remarks>
        void OpenWithAutomaticConflictResolution(string filename,
                    DataSource source, ConflictResolutionStrategy resolutionStrategy,
                    Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Opens a save game with a particular filename and set of options. The conflict callback will be invoked
        /// if there are more than one unmerged result that needs app specific merge behavior. The game will need
        /// to merge the results and return the merge through the <see cref="IConflictResolver" /> instance.
        /// If the saved game does not exist, a new one will be created.
        /// </summary>
        /// <param name="filename">Filename of the saved game.</param>
        /// <param name="source">Where to read the data from.</param>
        /// <param name="prefetchDataOnConflict">If <c>true</c>, prefetches the data so the game can access both except the merge state ASAP.</param>
        /// <param name="conflictCallback">Callback used for resolving conflicts that automatic resolution cannot solve.</param>
        /// <param name="completedCallback">Completed callback.</param>
        void OpenWithManualConflictResolution(string filename,
            DataSource source, bool prefetchDataOnConflict,
            ConflictCallback conflictCallback,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        /// <summary>
        /// Reads the binary data from a saved game.
        /// </summary>
        /// <returns>The status (Or failure code).</returns>
        /// <param name="metadata">Handle to a saved game metadata.</param>
        /// <param name="completedCallback">Completed callback.</param>
        void ReadBinaryData(ISavedGameMetadata metadata,
                            Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Shows the select saved game UI. If the selection is canceled,
        /// a null metadata with <see cref="SelectUIStatus.UserClosedUI"/> is returned.
        /// </summary>
        /// <param name="uiTitle">UI title to show on the presented user interface, if provided.</param>
        /// <param name="maxDisplayedSavedGames">Max number of saved games to show. Value must be at least 1.</param>
        /// <param name="showCreateSaveUI">If true, shows an affordance to create a new save.</param>
        /// <param name="showDeleteSaveUI">If true, shows an affordance to allow deletes of saves.</param>
        /// <param name="callback">Callback.</param>
        void ShowSelectSavedGameUI(string uiTitle,
            uint maxDisplayedSavedGames,
            bool showCreateSaveUI,
            bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Commits the update to a saved game.
        /// </summary>
        /// <returns>The request ID.</returns>
        /// <param name="metadata">Metadata object returned from a saved game.</param>
        /// <param name="updateForMetadata">Update to commit - takes priority over the original data.</param>
        /// <param name="updatedBinaryData">Updated binary data (takes priority over original).</param>
        /// <param name="callback">Callback.</param>
        void CommitUpdate(ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetches all the saved games.
        /// </summary>
        /// <returns>Status of the request</returns>
        /// <param name="source">Where to read the data from</param>
        /// <param name="callback">Callback.</param>
        void FetchAllSavedGames(DataSource source,
            Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        /// <summary>
        /// Deletes the specified saved game (by filename). One of the IsOpen or fileName parameter are required to be set.
        /// </summary>
        /// <param name="metadata">File name of saved game to delete.</param>
        void Delete(ISavedGameMetadata metadata);
    }
}
