/*
 * The level object, reached through Level.Instance. Awake builds the grid from the FloorSlot
 * children, including inactive ones. Start resets the GUI and hint panel and replaces the mirror
 * panel's stock views with this level's. PlaceMirror turns a tap position into an Effector and
 * lowers the selected stock by one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public static Level Instance;

    public bool IsTutorial;
    public GameInput GameInput;
    public List<UiMirrorData> Mirrors = new List<UiMirrorData>();

    public Grid Grid { get; private set; }

    private static ToggleGroup MirrorsGroup
    {
        get { return GameCore.Instance.GuiManager.Mirrors.GetComponentInChildren<ToggleGroup>(true); }
    }

    private void Awake()
    {
        Instance = this;
        Grid = new Grid(GetComponentsInChildren<FloorSlot>(true));
    }

    private void Start()
    {
        var gui = GameCore.Instance.GuiManager;
        gui.Init();
        gui.HintPanel.Init(GetComponentInChildren<LevelHint>(true));

        // The previous level's views are hidden at once, so the new first view finds no toggle on.
        var group = MirrorsGroup;
        foreach (var view in group.GetComponentsInChildren<EffectorCountView>(true))
        {
            // Each view sits under its own parent object, and that whole object is removed.
            var old = view.transform.parent.gameObject;
            old.SetActive(false);
            Destroy(old);
        }

        foreach (var mirror in Mirrors)
            mirror.InitView(group, IsTutorial);
    }

    private void OnDestroy()
    {
        // Clears Instance only if it still points here, so a newer level that has already set it
        // stays.
        if (Instance == this)
            Instance = null;
    }

    public bool PauseAndBlur
    {
        set
        {
            GameCore.Instance.GuiManager.BlurEffect.gameObject.SetActive(value);
            // A timeScale of 0 stops scaled time while paused, and 1 restores normal speed.
            Time.timeScale = value ? 0 : 1;
        }
    }

    /// <summary>
    /// Places a mirror of the selected type on the free tile under pos, taking one from its stock.
    /// </summary>
    public void PlaceMirror(Vector3 pos)
    {
        Tile tile;
        if (!Grid.Tiles.TryGetValue(pos, out tile) || tile.State != Tile.StateEnum.Free)
            return;

        // Only active views are read. With no toggle on, or an empty stock, nothing is placed.
        var selected = MirrorsGroup.GetComponentsInChildren<EffectorCountView>().FirstOrDefault(v => v.Toggle.isOn);
        if (!selected || selected.Data.Count <= 0)
            return;

        var effector = transform.InstantiateAsChild(ResourceManager.Objects.Effector);
        effector.Type = selected.Data.Type;
        // tile.Pos snaps the mirror to the tile, so a tap at (2.4, 0, 0.6) places it at (2, 0, 1).
        effector.SetPosition(tile.Pos);
        selected.Data.Count -= 1;
    }
}
