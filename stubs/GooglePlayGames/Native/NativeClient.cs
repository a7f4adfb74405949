// Stand-in for the Play Games plugin (not rebuilt): the signed-in service, kept locally.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.Native
{
    public class NativeClient : IPlayGamesClient
    {
        public static int AchievementsUIShown; // stand-in-only
        readonly ISavedGameClient mSavedGameClient;
        bool mAuthenticated;

        internal NativeClient(PlayGamesClientConfiguration config, IClientImpl clientImpl)
        {
            mSavedGameClient = new NativeSavedGameClient(IsAuthenticated);
        }

        /// <summary>
        /// Always signs in and calls back true at once, whereas the plugin contacts Play Games and
        /// can fail or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            mAuthenticated = true;
            OurUtils.Logger.d("Signed in (silent: " + silent + ")");
            if (callback != null) callback(true);
        }

        public bool IsAuthenticated() { return mAuthenticated; }

        public void SignOut()
        {
            mAuthenticated = false;
            OurUtils.Logger.d("Signed out");
        }

        public void ShowAchievementsUI()
        {
            if (!mAuthenticated) { OurUtils.Logger.d("ShowAchievementsUI can only be called after authentication."); return; }
            AchievementsUIShown++;
            OurUtils.Logger.d("Showing achievements UI");
        }

        public ISavedGameClient GetSavedGameClient() { return mSavedGameClient; }
    }
}
