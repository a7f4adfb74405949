/*
 * Checks how player progress is stored, read and shown. A level is passed through RateUs.PassLevel
 * on whichever level is loaded. Done levels, unlocked boxes and flags live in PlayerState, read
 * and changed through Get and Set with a lambda, while the last level id sits in
 * GameCore.PlayerPrefsHelper. StaticLevelData turns that state into SearchData, which gives the
 * next level, the next box and how many levels remain before that box opens, and marks levels and
 * boxes as locked, open, complete or current. The level menu and the GUI states are then checked
 * against it.
 */
using System.IO;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
    static LevelGroup Box(int box) => StaticLevelData.Instance.LevelGroups[box];
    static PlayerState PlayerState => Game.Core.PlayerState;
    static string[] LevelsDone => PlayerState.Get(data => data.LevelsDone.ToArray());
    static string[] BoxesUnlocked => PlayerState.Get(data => data.BoxesUnlocked.ToArray());

    static string LastLevelId
    {
        get => GameCore.PlayerPrefsHelper.LastLevelId;
        set => GameCore.PlayerPrefsHelper.LastLevelId = value;
    }

    static T NewComponent<T>() where T : Component => new GameObject().AddComponent<T>();
    static void PassLevel() => NewComponent<RateUs>().PassLevel();
    static string LevelId(int box, int level) => Game.LevelAt(box, level).PathId;
    static StaticLevelData.SearchData SearchDataOf(int box, int level) => StaticLevelData.LevelData(LevelId(box, level));

    /// <summary>
    /// Passing (0, 0) marks it done and moves LastLevelId to (0, 1). Passing (0, 1) as well unlocks
    /// Box2, opens the unlock window with only the second box image shown, raises box 1's OnOpen
    /// once and sends BoxUnlocked with number 1, the zero-based index of that box.
    /// </summary>
    [Fact]
    public void PassLevelMovesOnAndOpensNextBox()
    {
        Game.Start();
        var opened = 0;
        Box(1).OnOpen.AddListener(() => opened++);
        PassLevel();
        Assert.Equal(new[] { LevelId(0, 0) }, LevelsDone);
        Assert.Equal(LevelId(0, 1), LastLevelId);
        Game.Load(Game.LevelAt(0, 1));
        PassLevel();
        Assert.Equal(new[] { "Box1", "Box2" }, BoxesUnlocked);
        Assert.True(Game.Gui.BoxUnlocked.gameObject.activeSelf);
        Assert.Equal("010", Game.Flags(Game.Gui.BoxUnlocked.Boxes.Select(box => box.activeSelf)));
        Assert.Equal(1, opened);
        Assert.Equal(1, Analytics.Events.Single(sentEvent => sentEvent.Name == "BoxUnlocked").Data["number"]);
    }

    /// <summary>
    /// Passing (0, 2), the last level of box 0, keeps LastLevelId on it while box 1 is locked. The
    /// done ids list (0, 0) first although it was passed second. A tutorial pass sets
    /// TutorialPassed without adding a done level, and passing (2, 2) also leaves LastLevelId on
    /// that level.
    /// </summary>
    [Fact]
    public void PassStaysBeforeLockedBoxSortsAndTutorialOnlyFlags()
    {
        Game.Start();
        Game.Load(Game.LevelAt(0, 2));
        PassLevel();
        Assert.Equal(LevelId(0, 2), LastLevelId);
        Assert.Equal(new[] { "Box1" }, BoxesUnlocked);
        Game.Load(Game.LevelAt(0, 0));
        PassLevel();
        Assert.Equal(new[] { LevelId(0, 0), LevelId(0, 2) }, LevelsDone);
        Level.Instance.IsTutorial = true;
        PassLevel();
        Assert.True(PlayerState.Get(data => data.TutorialPassed));
        Assert.Equal(2, LevelsDone.Length);
        Assert.Equal(LevelId(0, 1), LastLevelId);
        Game.Load(Game.LevelAt(2, 2));
        PassLevel();
        Assert.Equal(LevelId(2, 2), LastLevelId);
    }

    /// <summary>
    /// After a restart the done list is kept and the loader resumes at (0, 1). ClearLocalState
    /// resets to no done levels, only Box1 open, LastLevelId on (0, 0) and DontAskToRate false, and
    /// it rewrites the state file without the text Level1. An unreadable file gives fresh progress
    /// on the next start, one Exception event and a loaded level.
    /// </summary>
    [Fact]
    public void ProgressSurvivesRestartClearsAndCorruptFileStartsFresh()
    {
        Game.Start();
        PassLevel();
        Game.Start(restart: true);
        Assert.Equal(new[] { LevelId(0, 0) }, LevelsDone);
        Assert.Same(Game.LevelAt(0, 1), Game.Core.LevelLoader.CurrentLevel);
        GameCore.PlayerPrefsHelper.DontAskToRate = true;
        NewComponent<RateUs>().ClearLocalState();
        Assert.Empty(LevelsDone);
        Assert.Equal(new[] { "Box1" }, BoxesUnlocked);
        Assert.Equal(LevelId(0, 0), LastLevelId);
        Assert.False(GameCore.PlayerPrefsHelper.DontAskToRate);
        Assert.DoesNotContain("Level1", File.ReadAllText(PlayerState.Path));
        File.WriteAllText(PlayerState.Path, "{bad");
        Game.Start(restart: true);
        Assert.Empty(LevelsDone);
        Assert.Equal(new[] { "Box1" }, BoxesUnlocked);
        Assert.Equal(1, Game.Sent("Exception"));
        Assert.True(Level.Instance);
    }

    /// <summary>
    /// ValidateLastLevel replaces an empty or unknown id with the first level and keeps a valid one
    /// such as (1, 1). From (0, 2) the next level is (1, 0) in the locked box 1, with 2 levels
    /// still to pass; from (0, 1) the next level stays in box 0.
    /// </summary>
    [Fact]
    public void LevelDataFindsLastNextLevelBoxAndCounter()
    {
        Game.Start();
        Assert.Same(Game.LevelAt(1, 0), StaticLevelData.SceneById(LevelId(1, 0)));
        foreach (var levelId in new[] { "", "x", LevelId(1, 1) })
        {
            LastLevelId = levelId;
            StaticLevelData.Instance.ValidateLastLevel();
            Assert.Equal(levelId == "x" || levelId == "" ? LevelId(0, 0) : levelId, LastLevelId);
        }
        Assert.Same(Game.LevelAt(1, 1), StaticLevelData.LevelData().Cur);
        var searchData = SearchDataOf(0, 2);
        Assert.Same(Game.LevelAt(1, 0), searchData.NextLevel);
        Assert.Same(Box(0), searchData.CurrentBox);
        Assert.Same(Box(1), searchData.NextBox);
        Assert.Equal(2, searchData.NextBoxCounter);
        Assert.True(searchData.NextLevelIsFromBoxThatIsLocked);
        Assert.False(SearchDataOf(0, 1).NextLevelIsFromBoxThatIsLocked);
        // With (0, 1) done, LevelData() reports (0, 1) as current although LastLevelId still names
        // (1, 1), and one level is left before box 1 opens. Once Box2 is unlocked, the next box
        // after (0, 2) becomes box index 2 and the next level is no longer locked.
        PlayerState.Set(data => data.LevelsDone.Add(LevelId(0, 1)));
        searchData = StaticLevelData.LevelData();
        Assert.Same(Game.LevelAt(0, 1), searchData.Cur);
        Assert.Equal(1, searchData.NextBoxCounter);
        PlayerState.Set(data => data.BoxesUnlocked.Add("Box2"));
        searchData = SearchDataOf(0, 2);
        Assert.Same(Box(2), searchData.NextBox);
        Assert.False(searchData.NextLevelIsFromBoxThatIsLocked);
    }

    /// <summary>
    /// With (0, 0) done and the search made from (0, 1), only (0, 2) is locked, (0, 0) and (0, 1)
    /// are open, and (0, 0) is both complete and current; boxes 1 and 2 are locked. A search from
    /// inside box 1 treats that box as open even before it is unlocked, and unlocking Box2 leaves
    /// only box 2 locked.
    /// </summary>
    [Fact]
    public void SearchDataMarksLevelsAndBoxes()
    {
        Game.Start();
        PlayerState.Set(data => data.LevelsDone.Add(LevelId(0, 0)));
        var searchData = SearchDataOf(0, 1);
        var levels = Box(0).Levels;
        var boxes = StaticLevelData.Instance.LevelGroups;
        Assert.Equal("001", Game.Flags(levels.Select(level => searchData.Locked(level))));
        Assert.Equal("110", Game.Flags(levels.Select(searchData.Opened)));
        Assert.Equal("100", Game.Flags(levels.Select(searchData.Complete)));
        Assert.Equal("100", Game.Flags(levels.Select(level => searchData.Current(level))));
        Assert.Equal("011", Game.Flags(boxes.Select(box => searchData.Locked(box))));
        Assert.Equal("100", Game.Flags(boxes.Select(box => searchData.Current(box))));
        Assert.False(SearchDataOf(1, 0).Locked(Box(1)));
        PlayerState.Set(data => data.BoxesUnlocked.Add("Box2"));
        Assert.Equal("001", Game.Flags(boxes.Select(box => SearchDataOf(0, 1).Locked(box))));
    }

    /// <summary>
    /// The persistent listeners on the slot template carry into every slot made from it.
    /// CurrentLevel drives the slot's Text.enabled and LevelComplete drives the slot's own enabled,
    /// so the flag strings show which slot is current and which is complete.
    /// </summary>
    [Fact]
    public void LevelMenuShowsOpenBoxesAndSlotLoadsLevel()
    {
        Game.Start();
        PlayerState.Set(data =>
        {
            data.LevelsDone.Add(LevelId(0, 1));
            data.BoxesUnlocked.Add("Box2");
        });
        var template = ResourceManager.UI.LevelSlot;
        template.CurrentLevel.AddPersistentListener(template.GetComponent<Text>(), "enabled");
        template.LevelComplete.AddPersistentListener(template, "enabled");
        var gui = Game.Gui;
        LevelSlotView[] Slots() => gui.LevelsMenu.GetComponentsInChildren<LevelSlotView>();
        gui.SetMenuState(GuiManager.StateEnum.ChooseLevels);
        Assert.True(gui.LevelsMenu.gameObject.activeSelf);
        // Two unlocked boxes give six slots numbered 1 to 3 per box; slot 0 is current, and slot
        // 1, level (0, 1), is complete.
        Assert.Equal("123123", string.Concat(Slots().Select(slot => slot.Texts[0].text)));
        Assert.Equal("100000", Game.Flags(Slots().Select(slot => slot.Texts[0].enabled)));
        Assert.Equal("010000", Game.Flags(Slots().Select(slot => slot.enabled)));
        // Slot 4 is level (1, 1). Loading it switches to the game menu with two stock views, and
        // reopening the menu marks slot 4 as current.
        Slots()[4].Load();
        Game.Frames();
        Assert.Same(Game.LevelAt(1, 1), Game.Core.LevelLoader.CurrentLevel);
        Assert.Equal(Game.LevelAt(1, 1).BuildIndex, Level.Instance.gameObject.scene.buildIndex);
        Assert.True(gui.GameMenu.activeSelf);
        Assert.False(gui.LevelsMenu.gameObject.activeSelf);
        Assert.Equal(2, gui.Mirrors.GetComponentsInChildren<EffectorCountView>(true).Length);
        gui.SetMenuState(GuiManager.StateEnum.ChooseLevels);
        Assert.Equal("000010", Game.Flags(Slots().Select(slot => slot.Texts[0].enabled)));
    }

    /// <summary>
    /// After a pass, LevelLoaderCallback.Current loads the next level (0, 1), starting exactly one
    /// load and destroying the old Level within two frames.
    /// </summary>
    [Fact]
    public void LoadCurrentAfterPassLoadsNextLevel()
    {
        Game.Start();
        var oldLevel = Level.Instance;
        var started = 0;
        Game.Core.LevelLoader.OnLevelLoadStarted.AddListener(() => started++);
        PassLevel();
        NewComponent<LevelLoaderCallback>().Current();
        Game.Frames(2);
        Assert.Equal(1, started);
        Assert.Same(Game.LevelAt(0, 1), Game.Core.LevelLoader.CurrentLevel);
        Assert.False(oldLevel);
        Assert.Equal(Game.LevelAt(0, 1).BuildIndex, Level.Instance.gameObject.scene.buildIndex);
    }

    /// <summary>
    /// The flags cover the levels menu, the level end menu, the game menu and the mirrors, in that
    /// order. The loop uses the int overload of SetMenuState, and the calls after it use the enum
    /// overload.
    /// </summary>
    [Fact]
    public void EachStateShowsItsMenusAndCheatBlocksPlay()
    {
        Game.Start();
        var gui = Game.Gui;
        string Shown() => Game.Flags(new[] { gui.LevelsMenu.gameObject, gui.LevelEndMenu, gui.GameMenu, gui.Mirrors }.Select(menu => menu.activeSelf));
        var expected = new[]
        {
            (GuiManager.StateEnum.GameActive, "0011"),
            (GuiManager.StateEnum.ChooseLevels, "1000"),
            (GuiManager.StateEnum.LevelEnd, "0100"),
            (GuiManager.StateEnum.Tutor, "0001"),
            (GuiManager.StateEnum.CheatDetected, "1000"),
        };
        foreach (var (state, shown) in expected)
        {
            gui.SetMenuState((int)state);
            Assert.Equal(shown, Shown());
        }
        // After CheatDetected, asking for GameActive still shows only the levels menu, while
        // LevelEnd shows as usual.
        gui.SetMenuState(GuiManager.StateEnum.GameActive);
        Assert.Equal("1000", Shown());
        gui.SetMenuState(GuiManager.StateEnum.LevelEnd);
        Assert.Equal("0100", Shown());
    }
}
