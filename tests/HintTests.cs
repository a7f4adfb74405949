/*
 * Checks the in-level hint and the timer that gates it. The panel's Hint button opens the current
 * level's hint at step 0, and HintNext walks through its steps, closing the hint after the last
 * one. HintTimer locks the hint buttons after a use; the lock is lifted either by watching an ad
 * or, for a player who bought no ads, by a countdown. ShownFlags turns the active flags of the
 * given components into a string of 1 and 0 in argument order, and Reopen toggles the timer's
 * object to rerun its enable code after a state change.
 */
using System;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class HintTests
{
    static void ClickButton(Button button) => button.OnPointerClick(null);

    static Transform HintStep(LevelHint hint, int step) => hint.transform.GetChild(step);

    static string ShownFlags(params Component[] components) =>
        Game.Flags(components.Select(component => component.gameObject.activeSelf));

    static HintPanel PrepareHintPanel(out LevelHint hint)
    {
        var panel = Game.Gui.HintPanel;
        hint = Level.Instance.GetComponentInChildren<LevelHint>(true);
        // The persistent listener lets a click on Hint reach the panel's OnUsed.
        panel.Hint.onClick.AddPersistentListener(panel, "OnUsed");
        return panel;
    }

    [Fact]
    public void Hints()
    {
        Game.Start();
        var panel = PrepareHintPanel(out var hint);
        var usedCount = 0;
        Game.Core.OnNewHintUsed.AddListener(() => usedCount++);
        // At start the panel and Hint show, while HintNext and the hint stay hidden.
        Assert.Equal("1100", ShownFlags(panel, panel.Hint, panel.HintNext, hint));
        // The first click opens the hint at step 0 with HintNext in place of Hint. It counts one
        // new use, stores the level as the last hint level and sends one HintUsed event for
        // "Box1/Level1".
        ClickButton(panel.Hint);
        Assert.Equal("11010", ShownFlags(hint, HintStep(hint, 0), HintStep(hint, 1), panel.HintNext, panel.Hint));
        Assert.Equal(1, usedCount);
        Assert.Equal(GameCore.PlayerPrefsHelper.LastLevelId, GameCore.PlayerPrefsHelper.LastHintLevel);
        Assert.Equal("Box1/Level1", Analytics.Events.Single(sent => sent.Name == "HintUsed").Data["Level"]);
        // The first HintNext shows step 1; the second closes the hint and brings back Hint.
        ClickButton(panel.HintNext);
        Assert.Equal("11", ShownFlags(HintStep(hint, 1), hint));
        ClickButton(panel.HintNext);
        Assert.Equal("010", ShownFlags(hint, panel.Hint, panel.HintNext));
        // Opening the same level's hint again starts at step 0 but counts no new use and sends no
        // further event.
        ClickButton(panel.Hint);
        Assert.Equal("10", ShownFlags(HintStep(hint, 0), HintStep(hint, 1)));
        Assert.Equal(1, usedCount);
        Assert.Equal(1, Game.Sent("HintUsed"));
        // A scene holding only a Level is registered under build index 2 before level (0, 1)
        // loads; after that load the panel is hidden.
        Host.RegisterScene(2, () => new GameObject("Level").AddComponent<Level>());
        Game.Load(Game.LevelAt(0, 1));
        Assert.Equal("0", ShownFlags(panel));
    }

    /// <summary>
    /// Passing the level closes an open hint and restores Hint.
    /// </summary>
    [Fact]
    public void PassClosesHint()
    {
        Game.Start();
        var panel = PrepareHintPanel(out var hint);
        ClickButton(panel.Hint);
        new GameObject().AddComponent<RateUs>().PassLevel();
        Assert.Equal("010", ShownFlags(hint, panel.Hint, panel.HintNext));
    }

    /// <summary>
    /// Every field is assigned while the owner is inactive and the owner is activated last, so the
    /// timer's enable code sees all of them.
    /// </summary>
    static HintTimer NewHintTimer()
    {
        var owner = new GameObject("HintTimer");
        owner.SetActive(false);
        owner.transform.SetParent(Game.Gui.transform, false);
        var timer = owner.AddComponent<HintTimer>();
        timer.ShowAdBtn = Game.NewObject("Ad", owner).AddComponent<Button>();
        timer.TimerRoot = Game.NewObject("TimerRoot", owner);
        timer.HintBtn0 = Game.NewObject("Hint0", timer.TimerRoot).AddComponent<Button>();
        timer.HintBtn1 = Game.NewObject("Hint1", timer.TimerRoot).AddComponent<Button>();
        timer.Root = Game.NewObject("Lock", owner);
        timer.CountdownTimer = Game.NewObject("Fill", timer.Root).AddComponent<Image>();
        timer._timerText = Game.NewObject("Time", timer.Root).AddComponent<Text>();
        owner.SetActive(true);
        return timer;
    }

    static void Reopen(HintTimer timer)
    {
        timer.gameObject.SetActive(false);
        timer.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hints count as open when both hint buttons can be pressed and the lock root is hidden.
    /// </summary>
    static bool HintsOpen(HintTimer timer) => timer.HintBtn0.interactable && timer.HintBtn1.interactable && !timer.Root.activeSelf;

    /// <summary>
    /// Without a purchase, one use sets HintUsed, and the next enable shows the ad button instead
    /// of the hint buttons. After WatchAd and two frames, HintUsed is clear and the buttons are
    /// back, and a further UseHint leaves HintUsed false.
    /// </summary>
    [Fact]
    public void AdGate()
    {
        Game.Start();
        var timer = NewHintTimer();
        Assert.True(HintsOpen(timer));
        Assert.Equal("10", ShownFlags(timer.TimerRoot.transform, timer.ShowAdBtn));
        timer.UseHint();
        Assert.True(GameCore.PlayerPrefsHelper.HintUsed);
        Reopen(timer);
        Assert.Equal("10", ShownFlags(timer.ShowAdBtn, timer.TimerRoot.transform));
        timer.WatchAd();
        Game.Frames(2);
        Assert.False(GameCore.PlayerPrefsHelper.HintUsed);
        Assert.Equal("01", ShownFlags(timer.ShowAdBtn, timer.TimerRoot.transform));
        Assert.True(HintsOpen(timer));
        timer.UseHint();
        Assert.False(GameCore.PlayerPrefsHelper.HintUsed);
    }

    /// <summary>
    /// With BoughtNoAds set, a used hint starts a countdown from HintTimeStamp instead of the ad
    /// gate. On level (0, 1) the lock shows text beginning 04:5 with both buttons off, and moving
    /// the stamp back 150 s puts the fill at about 0.5; both fit a timeout near 300 s. Back on
    /// level (0, 0), where the hint was used, hints stay open, and a stamp a full
    /// HintTimeoutSeconds old opens them on (0, 2) as well.
    /// </summary>
    [Fact]
    public void PaidTimer()
    {
        Game.Start();
        var state = Game.Core.PlayerState;
        state.Set(data => data.BoughtNoAds = true);
        var timer = NewHintTimer();
        timer.UseHint();
        Game.Load(Game.LevelAt(0, 1));
        Reopen(timer);
        Assert.StartsWith("04:5", timer._timerText.text);
        Assert.False(timer.HintBtn0.interactable);
        Assert.False(timer.HintBtn1.interactable);
        Assert.True(timer.Root.activeSelf);
        state.Set(data => data.HintTimeStamp = data.HintTimeStamp.AddSeconds(-150));
        Reopen(timer);
        Assert.InRange(timer.CountdownTimer.fillAmount, .49f, .51f);
        Game.Load(Game.LevelAt(0, 0));
        Reopen(timer);
        Assert.True(timer.HintEnabled());
        Assert.True(HintsOpen(timer));
        state.Set(data => data.HintTimeStamp = DateTime.UtcNow.AddSeconds(-ResourceManager.Toolbox.HintTimeoutSeconds));
        Game.Load(Game.LevelAt(0, 2));
        Reopen(timer);
        Assert.True(HintsOpen(timer));
    }
}
