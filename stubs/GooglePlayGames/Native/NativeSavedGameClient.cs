// Stand-in for the Play Games plugin (not rebuilt): saved games kept as files under <persistentDataPath>/cloud.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames.Native
{
    // A save is one file "<filename>.sav": 8 bytes of played-time ticks, then the game's bytes.
    internal class NativeSavedGameClient : ISavedGameClient
    {
        const string Extension = ".sav";
        readonly Func<bool> mIsAuthenticated;

        internal NativeSavedGameClient(Func<bool> isAuthenticated) { mIsAuthenticated = isAuthenticated; }

        static string Folder { get { return Path.Combine(Application.persistentDataPath, "cloud"); } }

        static string FileOf(string filename) { return Path.Combine(Folder, filename + Extension); }

        static Metadata Read(string filename, bool open, out byte[] data)
        {
            string path = FileOf(filename);
            data = new byte[0];
            if (!File.Exists(path))
                return new Metadata(filename, open, TimeSpan.Zero, DateTime.UtcNow);
            byte[] all = File.ReadAllBytes(path);
            data = all.Skip(8).ToArray();
            return new Metadata(filename, open, TimeSpan.FromTicks(BitConverter.ToInt64(all, 0)), File.GetLastWriteTimeUtc(path));
        }

        SavedGameRequestStatus Check()
        {
            return mIsAuthenticated() ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
        }

        /// <summary>
        /// source and resolutionStrategy are ignored. The plugin fetches from the cloud and
        /// resolves conflicts, while here the one local file is read.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            byte[] data;
            if (!mIsAuthenticated()) callback(SavedGameRequestStatus.AuthenticationError, null);
            else callback(SavedGameRequestStatus.Success, Read(filename, true, out data));
        }

        // A single local copy never conflicts.
        public void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict,
            ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            OpenWithAutomaticConflictResolution(filename, source, ConflictResolutionStrategy.UseLongestPlaytime, completedCallback);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            byte[] data = null;
            var status = Check();
            if (status == SavedGameRequestStatus.Success) Read(metadata.Filename, true, out data);
            completedCallback(status, data);
        }

        /// <summary>
        /// Shows no UI and ignores the title, the count and the create and delete flags, where the
        /// plugin shows a picker.
        /// </summary>
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI,
            bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!mIsAuthenticated()) { callback(SelectUIStatus.AuthenticationError, null); return; }
            // The player picks the newest save; with none, closes the UI.
            var newest = All().OrderByDescending(m => m.LastModifiedTimestamp).FirstOrDefault();
            callback(newest == null ? SelectUIStatus.UserClosedUI : SelectUIStatus.SavedGameSelected, newest);
        }

        /// <summary>
        /// Writes a local file instead of committing to the cloud. Only the update's played time is
        /// kept, since the stub update carries nothing else.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            var status = Check();
            if (status != SavedGameRequestStatus.Success)
            {
                callback(status, null);
                return;
            }
            var played = updateForMetadata.UpdatedPlayedTime ?? metadata.TotalTimePlayed;
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(FileOf(metadata.Filename), BitConverter.GetBytes(played.Ticks).Concat(updatedBinaryData).ToArray());
            byte[] data;
            callback(SavedGameRequestStatus.Success, Read(metadata.Filename, false, out data));
        }

        public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
        {
            if (!mIsAuthenticated()) callback(SavedGameRequestStatus.AuthenticationError, new List<ISavedGameMetadata>());
            else callback(SavedGameRequestStatus.Success, All().Cast<ISavedGameMetadata>().ToList());
        }

        public void Delete(ISavedGameMetadata metadata)
        {
            if (mIsAuthenticated())
                File.Delete(FileOf(metadata.Filename));
        }

        static IEnumerable<Metadata> All()
        {
            if (!Directory.Exists(Folder)) return Enumerable.Empty<Metadata>();
            byte[] data;
            return Directory.GetFiles(Folder, "*" + Extension)
                .Select(f => Read(Path.GetFileNameWithoutExtension(f), false, out data)).ToList();
        }

        class Metadata : ISavedGameMetadata
        {
            internal Metadata(string filename, bool open, TimeSpan played, DateTime modified)
            {
                Filename = filename; IsOpen = open; TotalTimePlayed = played; LastModifiedTimestamp = modified;
            }

            public bool IsOpen { get; private set; }
            public string Filename { get; private set; }
            /// <summary>
            /// The description is always empty and there is no cover image, unlike plugin metadata,
            /// which can carry both.
            /// </summary>
            public string Description { get { return ""; } }
            public string CoverImageURL { get { return null; } }
            public TimeSpan TotalTimePlayed { get; private set; }
            public DateTime LastModifiedTimestamp { get; private set; }
        }
    }
}
