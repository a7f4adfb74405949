/*
 * Starts the program for the tests and offers shortcuts into its state. Start resets or restarts
 * the host, registers the scenes, loads scene 0 and steps three frames, so start-up work has run
 * before any assertion; Load runs the level loader and steps two frames. Frames advances the host
 * a fixed delta at a time, 1/60 s by default. Test parallelization is off for the whole assembly,
 * so the tests, which all share the static Host and GameCore.Instance, run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program as the example starts it: the example's scenes, scene 0 loaded, frames stepped.
/// </summary>
public static class Game
{
    public static void Start(bool restart = false)
    {
        // Restart is the path the progress and cloud tests take when saved progress must carry
        // into the new start; Reset starts over.
        if (restart)
            Host.Restart();
        else
            Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(3);
    }

    public static void Frames(int count = 1, float deltaTime = 1f / 60f)
    {
        for (var i = 0; i < count; i++)
            Host.Step(deltaTime);
    }

    public static GameCore Core => GameCore.Instance;
    public static GuiManager Gui => GameCore.Instance.GuiManager;
    public static EffectorCountView[] Views => Gui.Mirrors.GetComponentsInChildren<EffectorCountView>();
    /// <summary>
    /// Both arguments are zero-based, so LevelAt(0, 0) is the first level of the first group.
    /// </summary>
    public static LevelScene LevelAt(int box, int level) => StaticLevelData.Instance.LevelGroups[box].Levels[level];

    public static void Load(LevelScene level)
    {
        Core.LevelLoader.Load(level);
        Frames(2);
    }

    /// <summary>
    /// The event has no event system and carries only a raycast world position.
    /// </summary>
    public static PointerEventData Pointer(Vector3 world) =>
        new PointerEventData(null) { pointerCurrentRaycast = new RaycastResult { worldPosition = world } };

    /// <summary>
    /// When active is false, components added to the returned object wait for SetActive(true)
    /// before their enable code runs, which HintTests and SocialTests rely on when they fill fields
    /// first.
    /// </summary>
    public static GameObject NewObject(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        if (parent)
            gameObject.transform.SetParent(parent.transform, false);
        gameObject.SetActive(active);
        return gameObject;
    }

    // A row of flags as a string of 1 and 0, such as "0110".
    public static string Flags(IEnumerable<bool> flags) => string.Concat(flags.Select(flag => flag ? 1 : 0));

    /// <summary>
    /// Counts every recorded event with that name, so repeated sends of one event add up.
    /// </summary>
    public static int Sent(string name) => Analytics.Events.Count(sent => sent.Name == name);
}
