/*
 * The exit code is 0 only when a Level exists and the mirror panel holds stock views within 600
 * frames, and 1 otherwise. Up is that test: it runs before each step and once more after the loop,
 * so a level that comes up on the last frame still counts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the Unity host would: registers the scenes, loads scene 0 and runs frames
/// until the first level is up, then prints what came up, saves and ends.
/// </summary>
public static class Program
{
    public static int Main()
    {
        // An unset or empty XDG_DATA_HOME falls back to the user profile's .local/share, so the
        // folder becomes, for example, ~/.local/share/RayTrace.
        var data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        if (string.IsNullOrEmpty(data))
            data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
        Host.PersistentDataPath = Path.Combine(data, "RayTrace");

        Scenes.Register();
        SceneManager.LoadScene(0);
        // The level scene loads additively and asynchronously, so it appears only after some
        // frames, and 600 steps bound the wait.
        for (var frame = 0; frame < 600 && !Up(); frame++)
            Host.Step();
        if (!Up())
        {
            Console.WriteLine("The first level did not come up.");
            return 1;
        }

        var gui = GameCore.Instance.GuiManager;
        Console.WriteLine("Level: " + GameCore.Instance.LevelLoader.CurrentLevel.SerializedName);
        Console.WriteLine("GUI: game menu " + (gui.GameMenu.activeSelf ? "on" : "off") +
                          ", levels menu " + (gui.LevelsMenu.gameObject.activeSelf ? "on" : "off"));
        foreach (var view in gui.Mirrors.GetComponentsInChildren<EffectorCountView>())
            Console.WriteLine("Stock: " + view.Data.Type + " x" + view.Data.Count + (view.Toggle.isOn ? " (selected)" : ""));
        Console.WriteLine("Signed in: " + GameCore.Instance.SocialManager.Authenticated);
        Console.WriteLine("Persistent folder: " + Application.persistentDataPath);
        PlayerPrefs.Save();
        return 0;
    }

    private static bool Up()
    {
        // Level.Instance uses Unity's object truth test, so a destroyed level counts as absent.
        // Stock views exist only after Level.Start has run InitView for each mirror.
        return Level.Instance && GameCore.Instance.GuiManager.Mirrors.GetComponentsInChildren<EffectorCountView>().Any();
    }
}
