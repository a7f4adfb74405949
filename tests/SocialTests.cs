/*
 * Covers sign-in and achievements, cloud save and merge, the rating buttons, the Back key and quit
 * confirmation, stacked windows, and the sound toggle. Main also serves as an entry point for
 * QuitGameEndsProcess. Given "quit" and a directory, it starts the game with that data path and
 * opens a quit window. It prints "open" before QuitGame and "alive" after it, so the parent can
 * see that the process ended in between. Several helpers build components on inactive objects and
 * activate them after setting fields, and Reopen toggles an object to rerun its enable code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GooglePlayGames.Native;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SocialTests
{
    static void Main(string[] args)
    {
        // Any other arguments return at once, so running the assembly without them does nothing.
        if (args.Length < 2 || args[0] != "quit")
            return;
        Host.Reset();
        Host.PersistentDataPath = args[1];
        Scenes.Register();
        SceneManager.LoadScene(0);
        Game.Frames(3);
        // This pref must reach PlayerPrefs.json in the given directory before the process ends,
        // which the parent checks.
        PlayerPrefs.SetInt("q", 1);
        new GameObject("Back").AddComponent<AndroidBackButtonCallback>().ConfirmQuit();
        Console.WriteLine("open");
        // Single fails unless exactly one quit window is open.
        QuitWindows().Single().QuitGame();
        Console.WriteLine("alive");
    }

    static QuitWindow[] QuitWindows() => SceneManager.GetActiveScene().GetRootGameObjects()
        .Select(root => root.GetComponent<QuitWindow>()).Where(window => window).ToArray();

    static RateUs NewRateUs() => Game.NewObject("RateUs").AddComponent<RateUs>();
    static string[] LevelsDone() => Game.Core.PlayerState.Get(data => data.LevelsDone.ToArray());
    static string PrefsFile => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

    static void PressBack()
    {
        Host.PressKey(KeyCode.Escape);
        Game.Frames();
    }

    static void Reopen(GameObject gameObject)
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Both panels are assigned before the root is activated, so SocialCallback's enable code finds
    /// them.
    /// </summary>
    static SocialCallback NewSocialCallback()
    {
        var root = Game.NewObject("Social", null, false);
        var social = root.AddComponent<SocialCallback>();
        social.Achievements = Game.NewObject("Achievements", root);
        social.ConnectGoogleServices = Game.NewObject("Connect", root);
        root.SetActive(true);
        return social;
    }

    static void AssertPanels(SocialCallback social, bool signedIn)
    {
        Assert.Equal(signedIn, social.Achievements.activeSelf);
        Assert.Equal(!signedIn, social.ConnectGoogleServices.activeSelf);
    }

    /// <summary>
    /// The player is signed in from the start, so only Achievements shows and ShowAchievements
    /// opens the achievements UI once. After a logout and reopen the Connect panel shows, and
    /// ForceLogin signs in and swaps the panels back.
    /// </summary>
    [Fact]
    public void SocialPanelsForceLoginAchievements()
    {
        Game.Start();
        var social = NewSocialCallback();
        var rateUs = NewRateUs();
        var shown = NativeClient.AchievementsUIShown;
        AssertPanels(social, true);
        social.ShowAchievements();
        Assert.Equal(shown + 1, NativeClient.AchievementsUIShown);
        rateUs.Logout();
        Reopen(social.gameObject);
        AssertPanels(social, false);
        social.ForceLogin();
        Assert.True(Game.Core.SocialManager.Authenticated);
        AssertPanels(social, true);
        rateUs.Logout();
        Reopen(social.gameObject);
        // While signed out, ShowAchievements signs in again without opening the UI: the shown
        // count stays one above its starting value.
        social.ShowAchievements();
        Assert.Equal(shown + 1, NativeClient.AchievementsUIShown);
        Assert.True(Game.Core.SocialManager.Authenticated);
        AssertPanels(social, true);
        rateUs.Logout();
        Reopen(social.gameObject);
        UnityEngine.Object.Destroy(social.gameObject);
        Game.Frames();
        NewSocialCallback().ForceLogin();
        AssertPanels(social, false);
    }

    /// <summary>
    /// With IsEditor set, sign-in is disabled. Start-up sends one SocialLoginDisabled event,
    /// ShowAchievements and ForceLogin each send another for three in total, and the panels stay
    /// signed out.
    /// </summary>
    [Fact]
    public void EditorSignInFailsAndIsReported()
    {
        Host.Reset();
        Host.IsEditor = true;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Game.Frames(3);
        var social = NewSocialCallback();
        AssertPanels(social, false);
        Assert.Equal(1, Game.Sent("SocialLoginDisabled"));
        social.ShowAchievements();
        social.ForceLogin();
        Assert.Equal(3, Game.Sent("SocialLoginDisabled"));
        AssertPanels(social, false);
    }

    /// <summary>
    /// While signed in, LoadStateFromCloud merges the cloud copy with local progress, giving the
    /// first level plus "X". ShowSaveUI instead replaces local progress with the cloud copy, and
    /// that result survives a restart.
    /// </summary>
    [Fact]
    public void CloudSaveMergesSelectReplacesSignedOutNothing()
    {
        Game.Start();
        var rateUs = NewRateUs();
        var firstLevel = Game.LevelAt(0, 0).PathId;
        rateUs.PassLevel();
        rateUs.TrySaveToCloud();
        rateUs.ClearLocalState();
        Assert.Empty(LevelsDone());
        Game.Core.PlayerState.Set(data => data.LevelsDone.Add("X"));
        rateUs.LoadStateFromCloud();
        Assert.Equal(new[] { firstLevel, "X" }, LevelsDone());
        rateUs.ShowSaveUI();
        Assert.Equal(new[] { firstLevel }, LevelsDone());
        Game.Start(restart: true);
        rateUs = NewRateUs();
        Assert.Equal(new[] { firstLevel }, LevelsDone());
        // The cloud save is a file under persistentDataPath. While signed out, save, load and
        // selection leave both the local progress and the file's bytes unchanged.
        var cloud = Path.Combine(Application.persistentDataPath, "cloud", "PlayerState.sav");
        var bytes = File.ReadAllBytes(cloud);
        rateUs.ClearLocalState();
        rateUs.Logout();
        rateUs.TrySaveToCloud();
        rateUs.LoadStateFromCloud();
        rateUs.ShowSaveUI();
        Assert.Empty(LevelsDone());
        Assert.Equal(bytes, File.ReadAllBytes(cloud));
    }

    /// <summary>
    /// Loading and selecting before any cloud save keeps the local pass, so an absent save is
    /// ignored. A later merge keeps the larger TotalTimePlayed, 2 hours from the cloud over 1 hour
    /// locally, with a small margin above, and keeps the local HintLevelId and PendingAchievements.
    /// </summary>
    [Fact]
    public void MergeKeepsLongerTimeEmptySaveIgnored()
    {
        Game.Start();
        var rateUs = NewRateUs();
        var playerState = Game.Core.PlayerState;
        rateUs.PassLevel();
        rateUs.LoadStateFromCloud();
        rateUs.ShowSaveUI();
        Assert.Equal(new[] { Game.LevelAt(0, 0).PathId }, LevelsDone());
        playerState.Set(data => data.TotalTimePlayed = TimeSpan.FromHours(2));
        rateUs.TrySaveToCloud();
        rateUs.ClearLocalState();
        playerState.Set(data =>
        {
            data.TotalTimePlayed = TimeSpan.FromHours(1);
            data.HintLevelId = "L";
            data.PendingAchievements.Add("A");
        });
        rateUs.LoadStateFromCloud();
        Assert.InRange(playerState.Get(data => data.TotalTimePlayed.TotalHours), 2, 2.01);
        Assert.Equal("L", playerState.Get(data => data.HintLevelId));
        Assert.Equal(new[] { "A" }, playerState.Get(data => data.PendingAchievements.ToArray()));
    }

    /// <summary>
    /// Host.Identifier becomes the id in the store address that RedirectRate opens, and that is the
    /// only button that opens one. Each button sends its own Rate event in call order, and
    /// DontAskToRate also sets the stored pref.
    /// </summary>
    [Fact]
    public void RateButtons()
    {
        Game.Start();
        Host.Identifier = "a.b";
        var rateUs = NewRateUs();
        rateUs.RedirectRate();
        rateUs.RateLater();
        rateUs.DontAskToRate();
        Assert.Equal(new[] { "market://details?id=a.b" }, Application.OpenedUrls);
        Assert.True(GameCore.PlayerPrefsHelper.DontAskToRate);
        Assert.Equal(new[] { "RateOk", "RateLater", "RateDontAsk" },
            Analytics.Events.Select(sent => sent.Name).Where(name => name.StartsWith("Rate")));
    }

    /// <summary>
    /// Back reaches only the newest enabled callback, and disabling it passes Back to the older
    /// one. Two ConfirmQuit calls still open a single quit window, and the pref set before them is
    /// in PlayerPrefs.json afterwards.
    /// </summary>
    [Fact]
    public void BackReachesNewestAndConfirmQuitOpensOne()
    {
        Game.Start();
        var olderCalls = 0;
        var newerCalls = 0;
        var older = Game.NewObject("A").AddComponent<AndroidBackButtonCallback>();
        older.OnBack.AddListener(() => olderCalls++);
        var newer = Game.NewObject("B").AddComponent<AndroidBackButtonCallback>();
        newer.OnBack.AddListener(() => newerCalls++);
        PressBack();
        Assert.Equal(0, olderCalls);
        Assert.Equal(1, newerCalls);
        newer.enabled = false;
        PressBack();
        Assert.Equal(1, olderCalls);
        Assert.Equal(1, newerCalls);
        PlayerPrefs.SetInt("q", 1);
        older.ConfirmQuit();
        older.ConfirmQuit();
        Assert.Single(QuitWindows());
        Assert.Contains("\"q\"", File.ReadAllText(PrefsFile));
    }

    /// <summary>
    /// Runs the test assembly as a separate process through Main, since QuitGame ends the whole
    /// process. The test waits up to 60 s and kills a child that hangs. A nonzero exit code and
    /// "open" as the last output show that the process ended inside QuitGame before it could print
    /// "alive".
    /// </summary>
    [Fact]
    public void QuitGameEndsProcess()
    {
        var directory = Directory.CreateTempSubdirectory().FullName;
        var arguments = new[] { typeof(SocialTests).Assembly.Location, "quit", directory };
        var process = Process.Start(new ProcessStartInfo("dotnet", arguments) { RedirectStandardOutput = true });
        var ended = process.WaitForExit(60000);
        if (!ended)
            process.Kill();
        Assert.True(ended);
        Assert.NotEqual(0, process.ExitCode);
        Assert.EndsWith("open", process.StandardOutput.ReadToEnd().TrimEnd());
        Assert.Contains("\"q\"", File.ReadAllText(Path.Combine(directory, "PlayerPrefs.json")));
        Directory.Delete(directory, true);
    }

    [Fact]
    public void WindowsStackCloseAndHideOthers()
    {
        Game.Start();
        var windows = new[] { "a", "b", "c", "d", "e" }
            .Select(name => Game.NewObject(name, null, false).AddComponent<WindowBase>()).ToArray();
        var closed = 0;
        windows[0].OnClose.AddListener(() => closed++);
        windows[0].Show();
        windows[1].Show();
        // Closing a also closes b, which was shown after it, and fires a's OnClose once.
        windows[0].Close();
        Assert.Equal(1, closed);
        Assert.False(windows[0].Active);
        Assert.False(windows[1].Active);
        windows[0].Show();
        windows[0].Close();
        Assert.False(windows[0].Active);
        Assert.False(windows[1].Active);
        windows[2].Show();
        windows[1].Show();
        windows[3].Show();
        windows[3].Close();
        // After b is shown again, closing c leaves b open.
        windows[1].Show();
        windows[2].Close();
        Assert.True(windows[1].Active);
        windows[1].Close();
        windows[4].ShowHideOthers();
        windows[4].Close();
        Assert.False(windows[1].Active);
        windows[2].Show();
        // ShowHideOthers hides the other windows only until it closes, when they come back, as d
        // does after e below; Show with CloseOthers closes them, leaving only d.
        windows[1].ShowHideOthers();
        windows[3].Show(WindowBase.ShowOptions.CloseOthers);
        Assert.Equal("00010", Game.Flags(windows.Select(window => window.Active)));
        windows[4].ShowHideOthers();
        Assert.False(windows[3].Active);
        Assert.True(windows[4].Active);
        windows[4].Close();
        Assert.True(windows[3].Active);
        Assert.False(windows[4].Active);
        windows[3].Close();
    }

    /// <summary>
    /// SoundOff is stored before the object is enabled, so enabling it sets the volume to 0 and the
    /// toggle off. Each click flips both the volume and the stored setting, and a setting changed
    /// while the object is open takes effect on the next enable.
    /// </summary>
    [Fact]
    public void SoundToggleSetsVolumeAndStoredSettingApplies()
    {
        Game.Start();
        GameCore.PlayerPrefsHelper.SoundOff = true;
        var sound = Game.NewObject("Sound", null, false);
        var callback = sound.AddComponent<SoundCallback>();
        callback.Toggle = Game.NewObject("Toggle", sound).AddComponent<Toggle>();
        callback.AudioListener = sound.AddComponent<AudioListener>();
        sound.SetActive(true);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(callback.Toggle.isOn);
        callback.Toggle.OnPointerClick(null);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(GameCore.PlayerPrefsHelper.SoundOff);
        callback.Toggle.OnPointerClick(null);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(GameCore.PlayerPrefsHelper.SoundOff);
        GameCore.PlayerPrefsHelper.SoundOff = false;
        Reopen(sound);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(callback.Toggle.isOn);
    }
}
