/*
 * Public methods that forward to GameCore, its SocialManager and PlayerState, or
 * PlayGamesPlatform, covering rating prompts, cloud saves, sign-out and level passing; each rating
 * choice also logs a Unity Analytics custom event.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.Analytics;
using RayTrace;
using RayTrace.GUI;

public class RateUs : MonoBehaviour 
{
    public void ClearLocalState()
    {
        PlayerState.ClearState();
    }

    public void LoadStateFromCloud()
    {
        GameCore.Instance.SocialManager.LoadFromCloud();
    }

    public void TrySaveToCloud()
    {
        GameCore.Instance.SocialManager.TrySaveToCloud();
    }

    public void RateLater()
    {
        Analytics.CustomEvent(AnalyticsHelper.RateLater);
    }

    public void RedirectRate()
    {
        Analytics.CustomEvent(AnalyticsHelper.RateOk);
        GameCore.Instance.SocialManager.RedirectRate();
    }

    public void DontAskToRate()
    {
        GameCore.PlayerPrefsHelper.DontAskToRate = true;
        Analytics.CustomEvent(AnalyticsHelper.RateDontAsk);
    }

    public void ShowSaveUI()
    {
        GameCore.Instance.SocialManager.ShowSaveUi();
    }

    public void Logout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void PassLevel()
    {
        // Marks the level passed before invoking OnLevelPassed, so listeners run after the player
        // state is updated.
        GameCore.Instance.PlayerState.PassCurrentLevel();
        GameCore.Instance.OnLevelPassed.Invoke();
    }

}
