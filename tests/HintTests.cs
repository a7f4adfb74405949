using System;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using P = GameCore.PlayerPrefsHelper;

public class HintTests
{
    static void Click(Button b) => b.OnPointerClick(null);
    static bool On(Component c) => c.gameObject.activeSelf;
    static bool Step(LevelHint h, int i) => h.transform.GetChild(i).gameObject.activeSelf;

    static HintPanel Panel(out LevelHint h, out Func<int> used)
    {
        var p = Game.Gui.HintPanel;
        h = Level.Instance.GetComponentInChildren<LevelHint>(true);
        p.Hint.onClick.AddPersistentListener(p, "OnUsed");
        var n = 0;
        Game.Core.OnNewHintUsed.AddListener(() => n++);
        used = () => n;
        return p;
    }

    [Fact]
    public void Hints()
    {
        Game.Start();
        var p = Panel(out var h, out var used);
        Assert.True(On(p) && On(p.Hint) && !On(p.HintNext) && !On(h));
        Click(p.Hint);
        Assert.True(On(h) && Step(h, 0) && !Step(h, 1) && On(p.HintNext) && !On(p.Hint));
        Assert.Equal(1, used());
        Assert.Equal(P.LastLevelId, P.LastHintLevel);
        Assert.Equal("Box1/Level1", Analytics.Events.Single(e => e.Name == "HintUsed").Data["Level"]);
        Click(p.HintNext);
        Assert.True(Step(h, 1) && On(h));
        Click(p.HintNext);
        Assert.True(!On(h) && On(p.Hint) && !On(p.HintNext));
        Click(p.Hint);
        Assert.True(Step(h, 0) && !Step(h, 1));
        Assert.Equal(1, used());
        Assert.Equal(1, Game.Sent("HintUsed"));
        Host.RegisterScene(2, () => new GameObject("Level").AddComponent<Level>());
        Game.Load(Game.LevelAt(0, 1));
        Assert.False(On(p));
    }

    [Fact]
    public void PassAndNextLevel()
    {
        Game.Start();
        var p = Panel(out var h, out var used);
        Click(p.Hint);
        new GameObject().AddComponent<RateUs>().PassLevel();
        Assert.True(!On(h) && On(p.Hint) && !On(p.HintNext));
        Game.Load(Game.LevelAt(0, 1));
        h = Level.Instance.GetComponentInChildren<LevelHint>(true);
        Click(p.Hint);
        Click(p.HintNext);
        Assert.True(On(h) && Step(h, 1) && On(p.HintNext));
        Assert.Equal(2, used());
        Assert.Equal("Box1/Level2", Analytics.Events.Last(e => e.Name == "HintUsed").Data["Level"]);
    }

    static HintTimer Timer()
    {
        var go = new GameObject("HintTimer");
        go.SetActive(false);
        go.transform.SetParent(Game.Gui.transform, false);
        var t = go.AddComponent<HintTimer>();
        GameObject C(string n, GameObject o) { var c = new GameObject(n); c.transform.SetParent(o.transform, false); return c; }
        t.ShowAdBtn = C("Ad", go).AddComponent<Button>();
        t.TimerRoot = C("TimerRoot", go);
        t.HintBtn0 = C("Hint0", t.TimerRoot).AddComponent<Button>();
        t.HintBtn1 = C("Hint1", t.TimerRoot).AddComponent<Button>();
        t.Root = C("Lock", go);
        t.CountdownTimer = C("Fill", t.Root).AddComponent<Image>();
        t._timerText = C("Time", t.Root).AddComponent<Text>();
        go.SetActive(true);
        return t;
    }

    static void Reopen(HintTimer t)
    {
        t.gameObject.SetActive(false);
        t.gameObject.SetActive(true);
    }

    static bool Open(HintTimer t) => t.HintBtn0.interactable && t.HintBtn1.interactable && !t.Root.activeSelf;

    [Fact]
    public void AdGate()
    {
        Game.Start();
        var t = Timer();
        Assert.True(Open(t) && t.TimerRoot.activeSelf && !On(t.ShowAdBtn));
        t.UseHint();
        Assert.True(P.HintUsed);
        Reopen(t);
        Assert.True(On(t.ShowAdBtn) && !t.TimerRoot.activeSelf);
        t.WatchAd();
        Assert.True(P.HintUsed);
        Game.Frames(2);
        Assert.True(!P.HintUsed && !On(t.ShowAdBtn) && t.TimerRoot.activeSelf && Open(t));
        t.UseHint();
        Assert.False(P.HintUsed);
    }

    [Fact]
    public void PaidTimer()
    {
        Game.Start();
        var s = Game.Core.PlayerState;
        s.Set(d => d.BoughtNoAds = true);
        var t = Timer();
        t.UseHint();
        Game.Load(Game.LevelAt(0, 1));
        Reopen(t);
        Assert.StartsWith("04:5", t._timerText.text);
        Assert.True(!t.HintBtn0.interactable && !t.HintBtn1.interactable && t.Root.activeSelf);
        s.Set(d => d.HintTimeStamp = d.HintTimeStamp.AddSeconds(-150));
        Reopen(t);
        Assert.InRange(t.CountdownTimer.fillAmount, .49f, .51f);
        Game.Load(Game.LevelAt(0, 0));
        Reopen(t);
        Assert.True(t.HintEnabled() && Open(t));
        s.Set(d => d.HintTimeStamp = DateTime.UtcNow.AddSeconds(-ResourceManager.Toolbox.HintTimeoutSeconds));
        Game.Load(Game.LevelAt(0, 2));
        Reopen(t);
        Assert.True(Open(t));
    }
}
