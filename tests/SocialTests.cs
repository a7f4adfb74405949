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
    static void Main(string[] a)
    {
        if (a.Length < 2 || a[0] != "quit") return;
        Host.Reset(); Host.PersistentDataPath = a[1];
        Scenes.Register(); SceneManager.LoadScene(0); Game.Frames(3);
        PlayerPrefs.SetInt("q", 1);
        new GameObject("Back").AddComponent<AndroidBackButtonCallback>().ConfirmQuit();
        Console.WriteLine("open");
        Quits().Single().QuitGame();
        Console.WriteLine("alive");
    }
    static QuitWindow[] Quits() => SceneManager.GetActiveScene().GetRootGameObjects().Select(g => g.GetComponent<QuitWindow>()).Where(w => w).ToArray();
    static GameObject Go(string n, GameObject p = null, bool on = true)
    {
        var g = new GameObject(n); if (p) g.transform.SetParent(p.transform, false); g.SetActive(on); return g;
    }
    static RateUs Rate() => Go("RateUs").AddComponent<RateUs>();
    static string[] Done() => Game.Core.PlayerState.Get(d => d.LevelsDone.ToArray());
    static string Prefs => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
    static void Back() { Host.PressKey(KeyCode.Escape); Game.Frames(); }
    static void Reopen(GameObject g) { g.SetActive(false); g.SetActive(true); }

    static SocialCallback Social()
    {
        var root = Go("Social", null, false);
        var s = root.AddComponent<SocialCallback>();
        s.Achievements = Go("Achievements", root); s.ConnectGoogleServices = Go("Connect", root);
        root.SetActive(true);
        return s;
    }
    static void Panels(SocialCallback s, bool on)
    {
        Assert.Equal(on, s.Achievements.activeSelf); Assert.Equal(!on, s.ConnectGoogleServices.activeSelf);
    }

    [Fact]
    public void SocialPanelsForceLoginAchievements()
    {
        Game.Start();
        var s = Social(); var r = Rate(); var shown = NativeClient.AchievementsUIShown;
        Panels(s, true);
        s.ShowAchievements();
        Assert.Equal(shown + 1, NativeClient.AchievementsUIShown);
        r.Logout(); Reopen(s.gameObject);
        Panels(s, false);
        s.ForceLogin();
        Assert.True(Game.Core.SocialManager.Authenticated); Panels(s, true);
        r.Logout(); Reopen(s.gameObject);
        s.ShowAchievements();
        Assert.Equal(shown + 1, NativeClient.AchievementsUIShown);
        Assert.True(Game.Core.SocialManager.Authenticated); Panels(s, true);
    }

    [Fact]
    public void EditorSignInFailsAndIsReported()
    {
        Host.Reset(); Host.IsEditor = true;
        Scenes.Register(); SceneManager.LoadScene(0); Game.Frames(3);
        var s = Social();
        Panels(s, false);
        Assert.Equal(1, Game.Sent("SocialLoginDisabled"));
        s.ShowAchievements(); s.ForceLogin();
        Assert.Equal(3, Game.Sent("SocialLoginDisabled"));
        Panels(s, false);
    }

    [Fact]
    public void CloudSaveMergesSelectReplacesSignedOutNothing()
    {
        Game.Start();
        var r = Rate(); var l1 = Game.LevelAt(0, 0).PathId;
        r.PassLevel(); r.TrySaveToCloud(); r.ClearLocalState();
        Assert.Empty(Done());
        Game.Core.PlayerState.Set(d => d.LevelsDone.Add("X"));
        r.LoadStateFromCloud();
        Assert.Equal(new[] { l1, "X" }, Done());
        r.ShowSaveUI();
        Assert.Equal(new[] { l1 }, Done());
        Game.Start(restart: true); r = Rate();
        Assert.Equal(new[] { l1 }, Done());
        var cloud = Path.Combine(Application.persistentDataPath, "cloud", "PlayerState.sav");
        var bytes = File.ReadAllBytes(cloud);
        r.ClearLocalState(); r.Logout();
        r.TrySaveToCloud(); r.LoadStateFromCloud(); r.ShowSaveUI();
        Assert.Empty(Done());
        Assert.Equal(bytes, File.ReadAllBytes(cloud));
    }

    [Fact]
    public void MergeKeepsEitherCopyAndLongerTimeEmptySaveIgnored()
    {
        Game.Start();
        var r = Rate(); var ps = Game.Core.PlayerState; var l1 = Game.LevelAt(0, 0).PathId;
        r.PassLevel(); r.LoadStateFromCloud(); r.ShowSaveUI();
        Assert.Equal(new[] { l1 }, Done());
        ps.Set(d => { d.TutorialPassed = d.BoughtNoAds = true; d.BoxesUnlocked.Add("Box2"); d.TotalTimePlayed = TimeSpan.FromHours(2); });
        r.TrySaveToCloud(); r.ClearLocalState();
        ps.Set(d => d.TotalTimePlayed = TimeSpan.FromHours(1));
        r.LoadStateFromCloud();
        Assert.True(ps.Get(d => d.TutorialPassed && d.BoughtNoAds));
        Assert.Equal(new[] { "Box1", "Box2" }, ps.Get(d => d.BoxesUnlocked));
        Assert.InRange(ps.Get(d => d.TotalTimePlayed.TotalHours), 2, 2.01);
    }

    [Fact]
    public void RateButtons()
    {
        Game.Start(); Host.Identifier = "a.b";
        var r = Rate();
        r.RedirectRate(); r.RateLater(); r.DontAskToRate();
        Assert.Equal(new[] { "market://details?id=a.b" }, Application.OpenedUrls);
        Assert.True(GameCore.PlayerPrefsHelper.DontAskToRate);
        Assert.Equal(new[] { "RateOk", "RateLater", "RateDontAsk" }, Analytics.Events.Select(e => e.Name).Where(n => n.StartsWith("Rate")));
    }

    [Fact]
    public void BackReachesNewestAndConfirmQuitOpensOne()
    {
        Game.Start();
        int a = 0, b = 0;
        var older = Go("A").AddComponent<AndroidBackButtonCallback>(); older.OnBack.AddListener(() => a++);
        var newer = Go("B").AddComponent<AndroidBackButtonCallback>(); newer.OnBack.AddListener(() => b++);
        Back(); Assert.Equal((0, 1), (a, b));
        newer.enabled = false;
        Back(); Assert.Equal((1, 1), (a, b));
        PlayerPrefs.SetInt("q", 1);
        older.ConfirmQuit(); older.ConfirmQuit();
        Assert.Single(Quits());
        Assert.Contains("\"q\"", File.ReadAllText(Prefs));
    }

    [Fact]
    public void QuitGameEndsProcess()
    {
        var d = Directory.CreateTempSubdirectory().FullName;
        var p = Process.Start(new ProcessStartInfo("dotnet", new[] { typeof(SocialTests).Assembly.Location, "quit", d }) { RedirectStandardOutput = true });
        var ended = p.WaitForExit(60000);
        if (!ended) p.Kill();
        Assert.True(ended);
        Assert.NotEqual(0, p.ExitCode);
        Assert.EndsWith("open", p.StandardOutput.ReadToEnd().TrimEnd());
        Assert.Contains("\"q\"", File.ReadAllText(Path.Combine(d, "PlayerPrefs.json")));
        Directory.Delete(d, true);
    }

    [Fact]
    public void WindowsStackCloseAndHideOthers()
    {
        Game.Start();
        var w = new[] { "a", "b", "c", "d", "e" }.Select(n => Go(n, null, false).AddComponent<WindowBase>()).ToArray();
        int closed = 0; w[0].OnClose.AddListener(() => closed++);
        w[0].Show(); w[1].Show();
        w[0].Close();
        Assert.Equal(1, closed);
        Assert.False(w[0].Active || w[1].Active);
        w[0].Show(); w[0].Close();
        Assert.False(w[0].Active || w[1].Active);
        w[2].Show(); w[3].Show(WindowBase.ShowOptions.CloseOthers);
        Assert.False(w[2].Active); Assert.True(w[3].Active);
        w[4].ShowHideOthers();
        Assert.False(w[3].Active); Assert.True(w[4].Active);
        w[4].Close();
        Assert.True(w[3].Active); Assert.False(w[4].Active);
        w[3].Close();
    }

    [Fact]
    public void SoundToggleSetsVolumeAndStoredSettingApplies()
    {
        Game.Start();
        GameCore.PlayerPrefsHelper.SoundOff = true;
        var g = Go("Sound", null, false);
        var s = g.AddComponent<SoundCallback>();
        s.Toggle = Go("Toggle", g).AddComponent<Toggle>(); s.AudioListener = g.AddComponent<AudioListener>();
        g.SetActive(true);
        Assert.Equal(0f, AudioListener.volume); Assert.False(s.Toggle.isOn);
        s.Toggle.OnPointerClick(null);
        Assert.Equal(1f, AudioListener.volume); Assert.False(GameCore.PlayerPrefsHelper.SoundOff);
        s.Toggle.OnPointerClick(null);
        Assert.Equal(0f, AudioListener.volume); Assert.True(GameCore.PlayerPrefsHelper.SoundOff);
        GameCore.PlayerPrefsHelper.SoundOff = false; Reopen(g);
        Assert.Equal(1f, AudioListener.volume); Assert.True(s.Toggle.isOn);
    }
}
