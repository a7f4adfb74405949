/*
 * Wraps the Play Games platform: sign-in, the achievements screen, a store rating link and a saved
 * game named PlayerState. Cloud calls go through Open, which does nothing unless the player is
 * signed in and calls back only when the open succeeds; Read adds a binary read on top. Loading
 * merges the cloud bytes into the local PlayerState, picking a save replaces it, and saving writes
 * the state's bytes along with its total play time.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using RayTrace;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;

/// <summary>
/// Play Games sign-in, achievements and the cloud copy of the player's progress.
/// </summary>
public class SocialManager
{
    private const string SaveName = "PlayerState";

    public UnityEvent OnLogin = new UnityEvent();

    public SocialManager()
    {
        // Activate makes Play Games the active Social platform. GameCore creates this manager
        // once, in Awake.
        PlayGamesPlatform.Activate();
    }

    public bool Authenticated
    {
        get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
    }

    private static ISavedGameClient SavedGame
    {
        get { return PlayGamesPlatform.Instance.SavedGame; }
    }

    public void TryLogin(bool force)
    {
        // silent is the opposite of force. The startup call passes false and so asks silently,
        // while the achievements path forces a visible sign-in.
        PlayGamesPlatform.Instance.Authenticate(success =>
        {
            if (success)
                OnLogin.Invoke();
            else
                Analytics.CustomEvent(AnalyticsHelper.SocialLoginDisabled);
        }, !force);
    }

    public void TryShowAchievements()
    {
        // When not signed in, this starts a forced sign-in instead, and the player has to ask
        // again to see achievements.
        if (Authenticated)
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        else
            TryLogin(true);
    }

    public void LoadFromCloud()
    {
        Read(SaveName, GameCore.Instance.PlayerState.MergeWith);
    }

    public void TrySaveToCloud()
    {
        Open(SaveName, meta =>
        {
            var state = GameCore.Instance.PlayerState;
            // The state's TotalTimePlayed becomes the save's played time, which is what
            // UseLongestPlaytime compares when copies conflict.
            var update = new SavedGameMetadataUpdate.Builder()
                .WithUpdatedPlayedTime(state.Get(d => d.TotalTimePlayed))
                .Build();
            SavedGame.CommitUpdate(meta, update, state.ToBytes(), (status, m) => Debug.Log("Cloud save: " + status));
        });
    }

    /// <summary>
    /// The save the player picks replaces the local progress.
    /// </summary>
    public void ShowSaveUi()
    {
        if (!Authenticated)
            return;

        // Offers at most 5 saves, with no create or delete buttons. Closing the picker does
        // nothing.
        SavedGame.ShowSelectSavedGameUI("Saves", 5, false, false, (status, meta) =>
        {
            if (status == SelectUIStatus.SavedGameSelected)
                Read(meta.Filename, GameCore.Instance.PlayerState.FromBytes);
        });
    }

    public void RedirectRate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    private void Open(string file, Action<ISavedGameMetadata> onOpened)
    {
        if (!Authenticated)
            return;

        SavedGame.OpenWithAutomaticConflictResolution(file, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (status, meta) =>
            {
                // Any other status, like the signed-out case, ends the request without a callback,
                // so callers get no notice of failure.
                if (status == SavedGameRequestStatus.Success)
                    onOpened(meta);
            });
    }

    /// <summary>
    /// Calls back only when the save holds bytes.
    /// </summary>
    private void Read(string file, Action<byte[]> onRead)
    {
        Open(file, meta => SavedGame.ReadBinaryData(meta, (status, bytes) =>
        {
            // An empty or missing save is skipped, so FromBytes and MergeWith never receive an
            // empty array.
            if (status == SavedGameRequestStatus.Success && bytes != null && bytes.Length > 0)
                onRead(bytes);
        }));
    }
}
