using System.IO;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using S = GuiManager.StateEnum;

public class ProgressTests
{
    static LevelScene L(int b, int l) => Game.LevelAt(b, l);
    static LevelGroup G(int b) => StaticLevelData.Instance.LevelGroups[b];
    static PlayerState P => Game.Core.PlayerState;
    static string[] Done => P.Get(d => d.LevelsDone.ToArray());
    static string[] Boxes => P.Get(d => d.BoxesUnlocked.ToArray());
    static string Last { get => GameCore.PlayerPrefsHelper.LastLevelId; set => GameCore.PlayerPrefsHelper.LastLevelId = value; }
    static T New<T>() where T : Component => new GameObject().AddComponent<T>();
    static void Pass() => New<RateUs>().PassLevel();
    static StaticLevelData.SearchData Data(int b, int l) => StaticLevelData.LevelData(L(b, l).PathId);
    static string Bits(System.Collections.Generic.IEnumerable<bool> b) => string.Concat(b.Select(x => x ? 1 : 0));

    [Fact]
    public void PassLevelMovesOnAndOpensNextBox()
    {
        Game.Start();
        var opened = 0;
        G(1).OnOpen.AddListener(() => opened++);
        Pass();
        Assert.Equal(new[] { L(0, 0).PathId }, Done);
        Assert.Equal(L(0, 1).PathId, Last);
        Game.Load(L(0, 1));
        Pass();
        Assert.Equal(new[] { "Box1", "Box2" }, Boxes);
        Assert.True(Game.Gui.BoxUnlocked.gameObject.activeSelf);
        Assert.Equal("010", Bits(Game.Gui.BoxUnlocked.Boxes.Select(b => b.activeSelf)));
        Assert.Equal(1, opened);
        Assert.Equal(1, Analytics.Events.Single(e => e.Name == "BoxUnlocked").Data["number"]);
    }

    [Fact]
    public void PassStaysBeforeLockedBoxSortsAndTutorialOnlyFlags()
    {
        Game.Start();
        Game.Load(L(0, 2));
        Pass();
        Assert.Equal(L(0, 2).PathId, Last);
        Assert.Equal(new[] { "Box1" }, Boxes);
        Game.Load(L(0, 0));
        Pass();
        Assert.Equal(new[] { L(0, 0).PathId, L(0, 2).PathId }, Done);
        Assert.Equal(new[] { "Box1", "Box2" }, Boxes);
        Level.Instance.IsTutorial = true;
        Pass();
        Assert.True(P.Get(d => d.TutorialPassed));
        Assert.Equal(2, Done.Length);
        Assert.Equal(L(0, 1).PathId, Last);
        Game.Load(L(2, 2));
        Pass();
        Assert.Equal(L(2, 2).PathId, Last);
    }

    [Fact]
    public void ProgressSurvivesRestartClearsAndCorruptFileStartsFresh()
    {
        Game.Start();
        Pass();
        Game.Start(restart: true);
        Assert.Equal(new[] { L(0, 0).PathId }, Done);
        Assert.Same(L(0, 1), Game.Core.LevelLoader.CurrentLevel);
        GameCore.PlayerPrefsHelper.DontAskToRate = true;
        New<RateUs>().ClearLocalState();
        Assert.Empty(Done);
        Assert.Equal(new[] { "Box1" }, Boxes);
        Assert.Equal(L(0, 0).PathId, Last);
        Assert.False(GameCore.PlayerPrefsHelper.DontAskToRate);
        Assert.DoesNotContain("Level1", File.ReadAllText(PlayerState.Path));
        File.WriteAllText(PlayerState.Path, "{bad");
        Game.Start(restart: true);
        Assert.Empty(Done);
        Assert.Equal(1, Game.Sent("Exception"));
        Assert.True(Level.Instance);
    }

    [Fact]
    public void LevelDataFindsLastNextLevelBoxAndCounter()
    {
        Game.Start();
        Assert.Same(L(1, 0), StaticLevelData.SceneById(L(1, 0).PathId));
        foreach (var id in new[] { "", "x", L(1, 1).PathId })
        {
            Last = id;
            StaticLevelData.Instance.ValidateLastLevel();
            Assert.Equal(id == "x" || id == "" ? L(0, 0).PathId : id, Last);
        }
        Assert.Same(L(1, 1), StaticLevelData.LevelData().Cur);
        var d = Data(0, 2);
        Assert.Same(L(1, 0), d.NextLevel);
        Assert.Same(G(0), d.CurrentBox);
        Assert.Same(G(1), d.NextBox);
        Assert.Equal(2, d.NextBoxCounter);
        Assert.True(d.NextLevelIsFromBoxThatIsLocked);
        Assert.False(Data(0, 1).NextLevelIsFromBoxThatIsLocked);
        P.Set(s => s.LevelsDone.Add(L(0, 1).PathId));
        d = StaticLevelData.LevelData();
        Assert.Same(L(0, 1), d.Cur);
        Assert.Equal(1, d.NextBoxCounter);
        P.Set(s => s.BoxesUnlocked.Add("Box2"));
        d = Data(0, 2);
        Assert.Same(G(2), d.NextBox);
        Assert.False(d.NextLevelIsFromBoxThatIsLocked);
    }

    [Fact]
    public void SearchDataMarksLevelsAndBoxes()
    {
        Game.Start();
        P.Set(s => s.LevelsDone.Add(L(0, 0).PathId));
        var d = Data(0, 1);
        var ls = G(0).Levels;
        var gs = StaticLevelData.Instance.LevelGroups;
        Assert.Equal("001", Bits(ls.Select(l => d.Locked(l))));
        Assert.Equal("110", Bits(ls.Select(d.Opened)));
        Assert.Equal("100", Bits(ls.Select(d.Complete)));
        Assert.Equal("100", Bits(ls.Select(l => d.Current(l))));
        Assert.Equal("011", Bits(gs.Select(g => d.Locked(g))));
        Assert.Equal("100", Bits(gs.Select(g => d.Current(g))));
        Assert.False(Data(1, 0).Locked(G(1)));
        P.Set(s => s.BoxesUnlocked.Add("Box2"));
        Assert.Equal("001", Bits(gs.Select(g => Data(0, 1).Locked(g))));
    }

    [Fact]
    public void LevelMenuShowsOpenBoxesAndSlotLoadsLevel()
    {
        Game.Start();
        P.Set(s => { s.LevelsDone.Add(L(0, 1).PathId); s.BoxesUnlocked.Add("Box2"); });
        var t = ResourceManager.UI.LevelSlot;
        t.CurrentLevel.AddPersistentListener(t.GetComponent<Text>(), "enabled");
        t.LevelComplete.AddPersistentListener(t, "enabled");
        var gui = Game.Gui;
        LevelSlotView[] Slots() => gui.LevelsMenu.GetComponentsInChildren<LevelSlotView>();
        gui.SetMenuState(S.ChooseLevels);
        Assert.True(gui.LevelsMenu.gameObject.activeSelf);
        Assert.Equal("123123", string.Concat(Slots().Select(v => v.Texts[0].text)));
        Assert.Equal("100000", Bits(Slots().Select(v => v.Texts[0].enabled)));
        Assert.Equal("010000", Bits(Slots().Select(v => v.enabled)));
        Slots()[4].Load();
        Game.Frames();
        Assert.Same(L(1, 1), Game.Core.LevelLoader.CurrentLevel);
        Assert.Equal(L(1, 1).BuildIndex, Level.Instance.gameObject.scene.buildIndex);
        Assert.True(gui.GameMenu.activeSelf);
        Assert.False(gui.LevelsMenu.gameObject.activeSelf);
        Assert.Equal(2, gui.Mirrors.GetComponentsInChildren<EffectorCountView>(true).Length);
        gui.SetMenuState(S.ChooseLevels);
        Assert.Equal("000010", Bits(Slots().Select(v => v.Texts[0].enabled)));
    }

    [Fact]
    public void LoadCurrentAfterPassLoadsNextLevel()
    {
        Game.Start();
        var old = Level.Instance;
        var started = 0;
        Game.Core.LevelLoader.OnLevelLoadStarted.AddListener(() => started++);
        Pass();
        New<LevelLoaderCallback>().Current();
        Game.Frames(2);
        Assert.Equal(1, started);
        Assert.Same(L(0, 1), Game.Core.LevelLoader.CurrentLevel);
        Assert.False(old);
        Assert.Equal(L(0, 1).BuildIndex, Level.Instance.gameObject.scene.buildIndex);
    }

    [Fact]
    public void EachStateShowsItsMenusAndCheatBlocksPlay()
    {
        Game.Start();
        var g = Game.Gui;
        string Shown() => Bits(new[] { g.LevelsMenu.gameObject, g.LevelEndMenu, g.GameMenu, g.Mirrors }.Select(o => o.activeSelf));
        var want = new[] { "0011", "1000", "0100", "0001", "0001", "1000" };
        for (var i = 0; i < 6; i++)
        {
            g.SetMenuState(i);
            Assert.Equal(want[i], Shown());
        }
        g.SetMenuState(S.GameActive);
        Assert.Equal("1000", Shown());
        g.SetMenuState(S.LevelEnd);
        Assert.Equal("0100", Shown());
    }
}
