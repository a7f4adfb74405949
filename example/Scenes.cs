/*
 * Builds the scenes in code and registers each builder with the host by build index. Scene 0 gets
 * the GameCore and its GUI tree. Every level index shares one builder, which makes a 4 by 4 board,
 * the input and camera objects, a two-step hint and a fixed mirror stock. Objects that the game
 * switches on later start inactive, and private fields are filled by name through Host.SetField.
 */
using System.Linq;
using RayTrace.GUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scenes, built in code as Unity would load them from the build's scene list.
/// Only the objects and references that the scripts look up.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, BuildStart);
        // Every level in every group gets the same BuildLevel, so levels differ only in their
        // LevelScene data.
        foreach (var level in StaticLevelData.Instance.LevelGroups.SelectMany(g => g.Levels))
            Host.RegisterScene(level.BuildIndex, BuildLevel);
    }

    /// <summary>
    /// With worldPositionStays false, the child keeps an identity local transform under its parent.
    /// Passing active false makes it start hidden.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    private static void BuildStart()
    {
        var core = new GameObject("GameCore").AddComponent<GameCore>();
        var gui = Child(core.gameObject, "Gui").AddComponent<GuiManager>();
        core.GuiManager = gui;

        // Starts inactive because BoxesGrid builds its slots in OnEnable, so no slots exist until
        // the menu is shown.
        gui.LevelsMenu = Child(gui.gameObject, "LevelsMenu", false).AddComponent<BoxesGrid>();
        gui.LevelEndMenu = Child(gui.gameObject, "LevelEndMenu");
        gui.GameMenu = Child(gui.gameObject, "GameMenu");
        gui.Mirrors = Child(gui.gameObject, "Mirrors");
        gui.Mirrors.AddComponent<ToggleGroup>();

        gui.HintPanel = Child(gui.gameObject, "HintPanel").AddComponent<HintPanel>();
        gui.HintPanel.Hint = Child(gui.HintPanel.gameObject, "Hint").AddComponent<Button>();
        gui.HintPanel.HintNext = Child(gui.HintPanel.gameObject, "HintNext").AddComponent<Button>();

        // Starts off; Level.PauseAndBlur switches this object together with the time scale.
        var blur = Child(gui.gameObject, "BlurEffect", false);
        var blurCamera = Child(blur, "BlurCamera", false).AddComponent<Camera>();
        gui.BlurEffect = blur.AddComponent<RaytraceBlurPostEffect>();
        // The blur effect keeps its camera and material in private fields, so they are set by
        // name.
        Host.SetField(gui.BlurEffect, "_blurCamera", blurCamera);
        Host.SetField(gui.BlurEffect, "_material", Resources.Load<Material>("Materials/Blur"));

        gui.BoxUnlocked = Child(gui.gameObject, "BoxUnlocked", false).AddComponent<BoxUnlocked>();
        // Makes one child per level group, named by its FolderNameId, in group order.
        gui.BoxUnlocked.Boxes = StaticLevelData.Instance.LevelGroups
            .Select(g => Child(gui.BoxUnlocked.gameObject, g.FolderNameId)).ToArray();
    }

    private static void BuildLevel()
    {
        var level = new GameObject("Level").AddComponent<Level>();
        // Places tiles at x and z from 0 to 3, 16 in all, so Grid.DefaultPos at (0, 0, 0) is among
        // them.
        for (var x = 0; x < 4; x++)
            for (var z = 0; z < 4; z++)
                Child(level.gameObject, "Floor").AddComponent<FloorSlot>().transform.position = new Vector3(x, 0, z);

        var input = level.GameInput = Child(level.gameObject, "GameInput").AddComponent<GameInput>();
        input.Tap = Child(input.gameObject, "Tap").AddComponent<Tap>();
        input.GameCamera = Child(input.gameObject, "GameCamera").AddComponent<GameCamera>();
        input.CameraStuff = Child(input.gameObject, "CameraStuff").AddComponent<CameraStuff>();
        input.CameraStuff.LightProjector = Child(input.CameraStuff.gameObject, "LightProjector").AddComponent<Camera>();
        var shadow = Child(input.CameraStuff.gameObject, "ShadowProjector");
        shadow.AddComponent<Camera>();
        input.CameraStuff.ShadowProjector = shadow.AddComponent<ShadowProjector>();

        Child(level.gameObject, "SceneCallback").AddComponent<SceneCallback>();

        // Starts inactive. Each child is one hint step, so this hint has two steps.
        var hint = Child(level.gameObject, "LevelHint", false).AddComponent<LevelHint>();
        Child(hint.gameObject, "Step1");
        Child(hint.gameObject, "Step2");

        // Gives two mirrors and one Deintersector, which Level.Start turns into stock views.
        level.Mirrors.Add(Stock(EffectorTypeEnum.Mirror, 2));
        level.Mirrors.Add(Stock(EffectorTypeEnum.Deintersector, 1));
    }

    /// <summary>
    /// Sets the count through the private _count field by name, not through the Count property.
    /// </summary>
    private static UiMirrorData Stock(EffectorTypeEnum type, int count)
    {
        var data = new UiMirrorData { Type = type };
        Host.SetField(data, "_count", count);
        return data;
    }
}
