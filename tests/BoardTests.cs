/*
 * Drives the board of a loaded level through its input handlers and checks the results: the stock
 * counters for each piece type, placing pieces by drag and by tap, the pause blur, and the staged
 * in/out animations of grid elements. Each test except ElementAnimation starts with Game.Start. It
 * then feeds pointer events built by PointerAt straight into handlers such as GestureDrag and the
 * level's tap input, and reads tile states, counter texts and animator states. Game.Frames is
 * stepped wherever a result is expected only after an update, such as a drag preview being
 * destroyed or an animation moving on to the next element.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BoardTests
{
    /// <summary>
    /// Only the raycast world position is set, with y fixed at 0, so the handlers receive nothing
    /// but this ground-plane point.
    /// </summary>
    static PointerEventData PointerAt(float x, float z) => Game.Pointer(new Vector3(x, 0, z));

    static string CountText(Component view) => view.GetComponent<Text>().text;

    /// <summary>
    /// Tiles are looked up by a position with whole-number x and z and y at 0; a pointer at 2.4,
    /// 1.1 is expected to land on the tile that TileAt(2, 1) returns.
    /// </summary>
    static Tile TileAt(int x, int z) => Level.Instance.Grid.Tiles[new Vector3(x, 0, z)];

    // The drag preview that EffectorCountView instantiates sits at the root of the active scene.
    static DraggingView DragViewInScene() => SceneManager.GetActiveScene().GetRootGameObjects()
        .Select(root => root.GetComponent<DraggingView>()).Single(dragView => dragView != null);

    /// <summary>
    /// Compares the short name hash of the current state on layer 0 with the hash of the given
    /// name, so only the first layer is checked.
    /// </summary>
    static bool IsPlaying(Component component, string state) =>
        component.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(state);

    /// <summary>
    /// Builds a bare object under parent with a child that carries an Animator, for IsPlaying to
    /// find. The active flag is set before the element component is added, so an element made
    /// inactive has not run its enable code when it is returned.
    /// </summary>
    static TElement NewElement<TElement>(GameObject parent, bool active = true) where TElement : GridElement
    {
        var element = new GameObject();
        element.transform.SetParent(parent.transform, false);
        new GameObject().AddComponent<Animator>().transform.SetParent(element.transform, false);
        element.SetActive(active);
        return element.AddComponent<TElement>();
    }

    /// <summary>
    /// Reads the object's own active flag, which stays true even when a parent is inactive.
    /// </summary>
    static bool IsShown(Component component) => component.gameObject.activeSelf;

    /// <summary>
    /// The opening level stocks two piece types with counts 2 and 1, and the first toggle starts
    /// on, with no children under either view.
    /// </summary>
    [Fact]
    public void StockViews()
    {
        Game.Start();
        var views = Game.Views;
        Assert.Equal(views[0].EffectorTypeSprites.Take(2), views.Select(view => view.Image.sprite));
        Assert.Equal(new[] { "2", "1" }, views.Select(CountText));
        Assert.True(views[0].Toggle.isOn);
        Assert.All(views, view => Assert.Equal(0, view.transform.childCount));
        // Emptying the first count moves the selection to the second view without a click, and
        // clicking a toggle that is already on keeps it on.
        views[0].Data.Count = 0;
        Assert.True(views[1].Toggle.isOn);
        Assert.False(views[0].Toggle.isOn);
        views[1].Toggle.OnPointerClick(null);
        Assert.True(views[1].Toggle.isOn);
        // A second Level marked as tutorial and sharing the mirror data makes each view show a
        // single child after one frame: a glow named after its piece type.
        var oldLevel = Level.Instance;
        var tutorial = new GameObject().AddComponent<Level>();
        tutorial.IsTutorial = true;
        tutorial.Mirrors = oldLevel.Mirrors;
        Game.Frames();
        Assert.Equal(new[] { "MirrorGlow", "DeintersectorGlow" },
            Game.Views.Select(view => view.transform.Cast<Transform>().Single().name));
    }

    /// <summary>
    /// Drags two mirrors and one deintersector from stock, checking the preview, its snapping, its
    /// materials and which drops place a piece.
    /// </summary>
    [Fact]
    public void DragToPlace()
    {
        Game.Start();
        var views = Game.Views;
        var drag = views[0].GetComponent<GestureDrag>();
        // Beginning a drag spawns a DraggingView at the scene root, where DragViewInScene finds
        // it; there must be exactly one, or Single throws.
        drag.OnBeginDrag(PointerAt(1.2f, .9f));
        var dragView = DragViewInScene();
        drag.OnDrag(PointerAt(2.4f, 1.1f));
        // During a drag the preview follows the raw pointer, while after a frame its cross marker
        // snaps to the nearest tile, so 2.4, 1.1 goes to (2, 1).
        Assert.Equal(new Vector3(2.4f, 0, 1.1f), dragView.transform.position);
        Game.Frames();
        Assert.Equal(new Vector3(2, 0, 1), dragView.CrossFx.position);
        drag.OnEndDrag(PointerAt(2.4f, 1.1f));
        Game.Frames();
        // A destroyed object converts to false, so this confirms that the drop removed the
        // preview; the piece now stands on tile (2, 1), that tile is Busy and the count drops from
        // 2 to 1.
        Assert.False(dragView);
        Assert.Equal(new Vector3(2, 0, 1), Level.Instance.GetComponentInChildren<Effector>().transform.position);
        Assert.Equal(Tile.StateEnum.Busy, TileAt(2, 1).State);
        Assert.Equal("1", CountText(views[0]));
        drag.OnBeginDrag(PointerAt(1.4f, .6f));
        dragView = DragViewInScene();
        // The mirror material is kept so the next asserts can show that, over the busy tile (2,
        // 1), only the cross turns invalid and the piece does not.
        var mirror = dragView.EffectorParts[0].sharedMaterial;
        drag.OnDrag(PointerAt(1.4f, .6f));
        drag.OnDrag(PointerAt(2.4f, 1.1f));
        Assert.Same(dragView.CrossInvalid, dragView.Cross.sharedMaterial);
        Assert.Same(mirror, dragView.EffectorParts[0].sharedMaterial);
        // After 30 frames over a busy tile, the preview rests at (1, 0, 1), the tile nearest the
        // drag start at 1.4, 0.6, instead of under the pointer.
        Game.Frames(30);
        Assert.Equal(new Vector3(1, 0, 1), dragView.transform.position);
        // With the Remove modifier on, the same busy tile gives the piece the mirror-invalid
        // material and the preview tracks the pointer again; the flag is cleared so the drop below
        // runs without it.
        GameInputModifier.Remove = true;
        drag.OnDrag(PointerAt(1, 1));
        drag.OnDrag(PointerAt(2.4f, 1.1f));
        GameInputModifier.Remove = false;
        Assert.Same(dragView.MirrorInvalid, dragView.EffectorParts[0].sharedMaterial);
        Assert.Equal(new Vector3(2.4f, 0, 1.1f), dragView.transform.position);
        // Dropping on the free tile (3, 3) places the second mirror, empties the first count and
        // hands the selection to the second view.
        drag.OnEndDrag(PointerAt(3, 3));
        Game.Frames();
        Assert.False(dragView);
        Assert.Equal(Tile.StateEnum.Busy, TileAt(3, 3).State);
        Assert.Equal("0", CountText(views[0]));
        Assert.True(views[1].Toggle.isOn);
        drag = views[1].GetComponent<GestureDrag>();
        drag.OnBeginDrag(PointerAt(1, 2));
        dragView = DragViewInScene();
        // Over (0, 0) the preview is hidden and a drop there places nothing: the second count
        // stays 1 and only two effectors exist.
        drag.OnDrag(PointerAt(0, 0));
        Assert.False(dragView.gameObject.activeSelf);
        drag.OnEndDrag(PointerAt(0, 0));
        Game.Frames();
        Assert.False(dragView);
        Assert.Equal("1", CountText(views[1]));
        Assert.Equal(2, Level.Instance.GetComponentsInChildren<Effector>().Length);
    }

    /// <summary>
    /// Places pieces by tapping through a GroundListener, then returns one to stock through its OUT
    /// animation.
    /// </summary>
    [Fact]
    public void TapPlacesAndReturnsToStock()
    {
        Game.Start();
        var ground = new GameObject().AddComponent<GroundListener>();
        // The persistent listener sends the ground's pointer-up to the first view's OnPlace, which
        // is how a tap reaches placement in this setup.
        ground.OnPointerUp.AddPersistentListener(Game.Views[0], "OnPlace");
        var tap = Level.Instance.GameInput.Tap;
        tap.OnPointerClick(PointerAt(1, 2));
        Assert.Equal(Tile.StateEnum.Busy, TileAt(1, 2).State);
        // A repeated tap on the busy tile (1, 2) leaves the count at 1, so it neither places a
        // second piece nor refunds the first.
        tap.OnPointerClick(PointerAt(1, 2));
        Assert.Equal("1", CountText(Game.Views[0]));
        // With the listener disabled its pointer-up does not fire, so tile (2, 0) stays Free.
        ground.enabled = false;
        tap.OnPointerClick(PointerAt(2.5f, .5f));
        Assert.Equal(Tile.StateEnum.Free, TileAt(2, 0).State);
        ground.enabled = true;
        // The counter shows that one tap raises exactly one pointer-up; the point 2.5, 0.5 is
        // expected to mark tile (2, 0).
        var pointerUps = 0;
        ground.OnPointerUp.AddListener(point => pointerUps++);
        tap.OnPointerClick(PointerAt(2.5f, .5f));
        Assert.Equal(1, pointerUps);
        Assert.Equal(Tile.StateEnum.Busy, TileAt(2, 0).State);
        // With the mirrors used up, the tap takes from the second view: both counts read 0 and the
        // third effector is a Deintersector.
        tap.OnPointerClick(PointerAt(3, 3));
        Assert.Equal(new[] { "0", "0" }, Game.Views.Select(CountText));
        Assert.Equal(EffectorTypeEnum.Deintersector, Level.Instance.GetComponentsInChildren<Effector>()[2].Type);
        // With no stock left, a tap on the free tile (3, 0) places nothing.
        tap.OnPointerClick(PointerAt(3, 0));
        Assert.Equal(Tile.StateEnum.Free, TileAt(3, 0).State);
        var effector = Level.Instance.GetComponentInChildren<Effector>();
        var animator = effector.GetComponentInChildren<Animator>();
        // Reaching OUT on the first placed effector refunds it to the first view and frees tile
        // (1, 2) at once, while the object itself is gone only after a frame.
        animator.Play("IN");
        animator.Play("OUT");
        Assert.Equal("1", CountText(Game.Views[0]));
        Assert.Equal(Tile.StateEnum.Free, TileAt(1, 2).State);
        Game.Frames();
        Assert.False(effector);
    }

    /// <summary>
    /// Turning PauseAndBlur on shows the blur, sets the game camera's culling mask to 0 so it draws
    /// no layer, hides the light and shadow projectors and sets the time scale to 0. Turning it off
    /// restores the mask to -1, meaning every layer, brings back the projectors and sets the time
    /// scale to 1.
    /// </summary>
    [Fact]
    public void PauseAndBlur()
    {
        Game.Start();
        var gameInput = Level.Instance.GameInput;
        var camera = gameInput.GameCamera.Camera;
        var blur = Game.Gui.BlurEffect;
        var blurCamera = blur.GetComponentInChildren<Camera>(true);
        GameObject[] projectors =
        {
            gameInput.CameraStuff.LightProjector.gameObject,
            gameInput.CameraStuff.ShadowProjector.gameObject,
        };
        var callback = new GameObject().AddComponent<GameCameraCallback>();
        callback.PauseAndBlur = true;
        Assert.True(blur.gameObject.activeSelf);
        Assert.Equal(0, camera.cullingMask);
        Assert.All(projectors, projector => Assert.False(projector.activeSelf));
        // Right after the switch, the blur camera has rendered once, into blur.Rt, and that same
        // texture is bound as the main texture of the Blur material loaded from Resources.
        Assert.Equal(1, blurCamera.RenderCount);
        Assert.Same(blur.Rt, blurCamera.LastRenderTarget);
        Assert.Same(blur.Rt, Resources.Load<Material>("Materials/Blur").GetTexture("_MainTex"));
        Assert.Equal(0, Time.timeScale);
        callback.PauseAndBlur = false;
        Assert.Equal(-1, camera.cullingMask);
        Assert.All(projectors, projector => Assert.True(projector.activeSelf));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Checks that three components animate their elements in sequence, one element per time step:
    /// ObjectEnabler, EnablerDisabler and ForceInOut.
    /// </summary>
    [Fact]
    public void ElementAnimation()
    {
        // Only the host is reset and no scene loads, because this test builds every object itself.
        Host.Reset();
        var owner = new GameObject();
        var objectEnabler = owner.AddComponent<ObjectEnabler>();
        var outCompleted = 0;
        objectEnabler.OnOutCompleted.AddListener(() => outCompleted++);
        var effector = NewElement<Effector>(owner);
        var floor = NewElement<FloorSlot>(owner);
        // Here the floor slot plays IN first and the effector follows after a 0.06 s frame. On the
        // way out the order flips, effector first, and OnOutCompleted fires only one frame after
        // the last OUT begins.
        objectEnabler.AnimateIn(owner.transform);
        Assert.True(IsPlaying(floor, "IN"));
        Assert.False(IsPlaying(effector, "IN"));
        Game.Frames(1, .06f);
        Assert.True(IsPlaying(effector, "IN"));
        objectEnabler.InOut = false;
        Assert.True(IsPlaying(effector, "OUT"));
        Assert.False(IsPlaying(floor, "OUT"));
        Game.Frames(1, .06f);
        Assert.True(IsPlaying(floor, "OUT"));
        Assert.Equal(0, outCompleted);
        Game.Frames(1, .06f);
        Assert.Equal(1, outCompleted);

        var root = new GameObject();
        root.SetActive(false);
        var enablerDisabler = new GameObject().AddComponent<EnablerDisabler>();
        enablerDisabler.Root = root;
        // The children start inactive so that IsShown can tell whether EnablerDisabler activated
        // them. Setting InOut to true activates the inactive Root, shows first and starts its IN,
        // then reveals second one 0.16 s frame later.
        var first = NewElement<GridElement>(enablerDisabler.gameObject, false);
        var second = NewElement<GridElement>(enablerDisabler.gameObject, false);
        enablerDisabler.InOut = true;
        Assert.True(root.activeSelf);
        Assert.True(IsShown(first));
        Assert.True(IsPlaying(first, "IN"));
        Assert.False(IsShown(second));
        Game.Frames(1, .16f);
        Assert.True(IsPlaying(second, "IN"));
        // Unlike ObjectEnabler above, OUT runs in the same order as IN, first then second, and
        // Root is switched off only one frame after the last OUT starts.
        enablerDisabler.InOut = false;
        Assert.True(IsPlaying(first, "OUT"));
        Assert.False(IsPlaying(second, "OUT"));
        Game.Frames(1, .16f);
        Assert.True(IsPlaying(second, "OUT"));
        Assert.True(root.activeSelf);
        Game.Frames(1, .16f);
        Assert.False(root.activeSelf);

        // Adding ForceInOut to an active parent enables it at once, which plays IN on the child;
        // disabling the component plays OUT.
        var forceInOut = NewElement<GridElement>(new GameObject()).transform.parent.gameObject.AddComponent<ForceInOut>();
        Assert.True(IsPlaying(forceInOut, "IN"));
        forceInOut.enabled = false;
        Assert.True(IsPlaying(forceInOut, "OUT"));
    }
}
