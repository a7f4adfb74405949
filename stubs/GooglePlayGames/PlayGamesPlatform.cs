// Stand-in for the Play Games plugin (not rebuilt): the platform, its client interface, config and logger.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform sInstance;
        readonly IPlayGamesClient mClient;

        internal PlayGamesPlatform(PlayGamesClientConfiguration config)
        {
            mClient = PlayGamesClientFactory.GetPlatformPlayGamesClient(config);
        }

        public static PlayGamesPlatform Instance
        {
            get { return sInstance ?? (sInstance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration)); }
        }

        public static PlayGamesPlatform Activate()
        {
            OurUtils.Logger.d("Activating PlayGamesPlatform.");
            // Social.Active is cleared when the host starts the player again: that start gets a new platform.
            if (sInstance != null && Social.Active != sInstance)
                sInstance = null;
            Social.Active = Instance;
            return Instance;
        }

        public ISavedGameClient SavedGame { get { return mClient.GetSavedGameClient(); } }

        public void Authenticate(Action<bool> callback, bool silent) { mClient.Authenticate(callback, silent); }

        public bool IsAuthenticated() { return mClient.IsAuthenticated(); }

        public void SignOut() { mClient.SignOut(); }

        public void ShowAchievementsUI() { mClient.ShowAchievementsUI(); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback, bool silent);
        bool IsAuthenticated();
        void SignOut();
        void ShowAchievementsUI();
        ISavedGameClient GetSavedGameClient();
    }

    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
    }

    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback, bool silent)
        {
            OurUtils.Logger.d("Received method call on DummyClient - using stub implementation.");
            if (callback != null) callback(false);
        }

        public bool IsAuthenticated() { return false; }
        public void SignOut() { OurUtils.Logger.d("DummyClient: SignOut"); }
        public void ShowAchievementsUI() { OurUtils.Logger.d("DummyClient: ShowAchievementsUI"); }
        public ISavedGameClient GetSavedGameClient() { OurUtils.Logger.d("DummyClient: GetSavedGameClient"); return null; }
    }
}

namespace GooglePlayGames.OurUtils
{
    public class Logger
    {
        public static void d(string msg) { Debug.Log("[Play Games Plugin] " + msg); }
    }
}
