/*
 * Runs Game.Start once and checks its effects: the saved player file, the remembered and loaded
 * level at (0, 0), which menus show, the view labels and first toggle, and sign-in.
 */
using System.IO;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreshStartOpensFirstLevelSignedIn()
    {
        Game.Start();
        var first = Game.LevelAt(0, 0);
        // Reads the player data back from disk, so the check covers what Start wrote to the file.
        var saved = JsonUtility.FromJson<PlayerState.Data>(File.ReadAllText(PlayerState.Path));
        Assert.Equal(new[] { "Box1" }, saved.BoxesUnlocked);
        Assert.Equal(first.PathId, GameCore.PlayerPrefsHelper.LastLevelId);
        Assert.True(Level.Instance);
        Assert.Same(first, Game.Core.LevelLoader.CurrentLevel);
        Assert.True(Game.Gui.GameMenu.activeSelf);
        Assert.False(Game.Gui.LevelsMenu.gameObject.activeSelf);
        Assert.Equal(new[] { "2", "1" }, Game.Views.Select(view => view.GetComponent<Text>().text));
        Assert.True(Game.Views[0].Toggle.isOn);
        Assert.True(Game.Core.SocialManager.Authenticated);
    }
}
