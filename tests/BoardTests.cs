using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BoardTests
{
    static PointerEventData P(float x, float z) => Game.Pointer(new Vector3(x, 0, z));
    static string Txt(Component v) => v.GetComponent<Text>().text;
    static Tile T(int x, int z) => Level.Instance.Grid.Tiles[new Vector3(x, 0, z)];
    static DraggingView Fx(EffectorCountView v) => (DraggingView)typeof(EffectorCountView)
        .GetField("_fx", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(v);
    static bool Is(Component c, string s) =>
        c.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash(s);
    static T El<T>(GameObject p, bool on = true) where T : GridElement
    {
        var g = new GameObject();
        g.transform.SetParent(p.transform, false);
        new GameObject().AddComponent<Animator>().transform.SetParent(g.transform, false);
        g.SetActive(on);
        return g.AddComponent<T>();
    }

    [Fact]
    public void StockViews()
    {
        Game.Start();
        var v = Game.Views;
        Assert.Equal(v[0].EffectorTypeSprites.Take(2), v.Select(x => x.Image.sprite));
        Assert.Equal(new[] { "2", "1" }, v.Select(Txt));
        Assert.True(v[0].Toggle.isOn);
        Assert.All(v, x => Assert.Equal(0, x.transform.childCount));
        v[0].Data.Count = 0;
        Assert.True(v[1].Toggle.isOn);
        Assert.False(v[0].Toggle.isOn);
        v[1].Toggle.OnPointerClick(null);
        Assert.True(v[1].Toggle.isOn);
        var old = Level.Instance;
        var l = new GameObject().AddComponent<Level>();
        l.IsTutorial = true;
        l.Mirrors = old.Mirrors;
        Game.Frames();
        Assert.Equal(new[] { "MirrorGlow", "DeintersectorGlow" },
            Game.Views.Select(x => x.transform.Cast<Transform>().Single().name));
    }

    [Fact]
    public void DragToPlace()
    {
        Game.Start();
        var v = Game.Views;
        var d = v[0].GetComponent<GestureDrag>();
        d.OnBeginDrag(P(1.2f, .9f));
        var fx = Fx(v[0]);
        d.OnDrag(P(2.4f, 1.1f));
        Assert.Equal(new Vector3(2.4f, 0, 1.1f), fx.transform.position);
        Game.Frames();
        Assert.Equal(new Vector3(2, 0, 1), fx.CrossFx.position);
        d.OnEndDrag(P(2.4f, 1.1f));
        Game.Frames();
        Assert.False(fx);
        Assert.Equal(new Vector3(2, 0, 1), Level.Instance.GetComponentInChildren<Effector>().transform.position);
        Assert.Equal(Tile.StateEnum.Busy, T(2, 1).State);
        Assert.Equal("1", Txt(v[0]));
        d.OnBeginDrag(P(1.4f, .6f));
        fx = Fx(v[0]);
        var mirror = fx.EffectorParts[0].sharedMaterial;
        d.OnDrag(P(1.4f, .6f));
        d.OnDrag(P(2.4f, 1.1f));
        Assert.Same(fx.CrossInvalid, fx.Cross.sharedMaterial);
        Assert.Same(mirror, fx.EffectorParts[0].sharedMaterial);
        Game.Frames(30);
        Assert.Equal(new Vector3(1, 0, 1), fx.transform.position);
        GameInputModifier.Remove = true;
        d.OnDrag(P(1, 1));
        d.OnDrag(P(2.4f, 1.1f));
        GameInputModifier.Remove = false;
        Assert.Same(fx.MirrorInvalid, fx.EffectorParts[0].sharedMaterial);
        Assert.Equal(new Vector3(2.4f, 0, 1.1f), fx.transform.position);
        d.OnEndDrag(P(3, 3));
        Game.Frames();
        Assert.False(fx);
        Assert.Equal(Tile.StateEnum.Busy, T(3, 3).State);
        Assert.Equal("0", Txt(v[0]));
        Assert.True(v[1].Toggle.isOn);
        d = v[1].GetComponent<GestureDrag>();
        d.OnBeginDrag(P(1, 2));
        fx = Fx(v[1]);
        d.OnDrag(P(0, 0));
        Assert.False(fx.gameObject.activeSelf);
        d.OnEndDrag(P(0, 0));
        Game.Frames();
        Assert.False(fx);
        Assert.Equal("1", Txt(v[1]));
        Assert.Equal(2, Level.Instance.GetComponentsInChildren<Effector>().Length);
    }

    [Fact]
    public void TapPlacesAndReturnsToStock()
    {
        Game.Start();
        var g = new GameObject().AddComponent<GroundListener>();
        g.OnPointerUp.AddPersistentListener(Game.Views[0], "OnPlace");
        var tap = Level.Instance.GameInput.Tap;
        tap.OnPointerClick(P(1, 2));
        Assert.Equal(Tile.StateEnum.Busy, T(1, 2).State);
        tap.OnPointerClick(P(1, 2));
        Assert.Equal("1", Txt(Game.Views[0]));
        g.enabled = false;
        tap.OnPointerClick(P(2.5f, .5f));
        Assert.Equal(Tile.StateEnum.Free, T(2, 0).State);
        g.enabled = true;
        tap.OnPointerClick(P(2.5f, .5f));
        Assert.Equal(Tile.StateEnum.Busy, T(2, 0).State);
        tap.OnPointerClick(P(3, 3));
        Assert.Equal(new[] { "0", "0" }, Game.Views.Select(Txt));
        Assert.Equal(EffectorTypeEnum.Deintersector, Level.Instance.GetComponentsInChildren<Effector>()[2].Type);
        tap.OnPointerClick(P(3, 0));
        Assert.Equal(Tile.StateEnum.Free, T(3, 0).State);
        var e = Level.Instance.GetComponentInChildren<Effector>();
        var a = e.GetComponentInChildren<Animator>();
        a.Play("IN");
        a.Play("OUT");
        Assert.Equal("1", Txt(Game.Views[0]));
        Assert.Equal(Tile.StateEnum.Free, T(1, 2).State);
        Game.Frames();
        Assert.False(e);
    }

    [Fact]
    public void PauseAndBlur()
    {
        Game.Start();
        var gi = Level.Instance.GameInput;
        var cam = gi.GameCamera.Camera;
        var b = Game.Gui.BlurEffect;
        var bc = b.GetComponentInChildren<Camera>(true);
        GameObject[] pr = { gi.CameraStuff.LightProjector.gameObject, gi.CameraStuff.ShadowProjector.gameObject };
        var c = new GameObject().AddComponent<GameCameraCallback>();
        c.PauseAndBlur = true;
        Assert.True(b.gameObject.activeSelf);
        Assert.Equal(0, cam.cullingMask);
        Assert.All(pr, p => Assert.False(p.activeSelf));
        Assert.Equal(1, bc.RenderCount);
        Assert.Same(b.Rt, bc.LastRenderTarget);
        Assert.Same(b.Rt, Resources.Load<Material>("Materials/Blur").GetTexture("_MainTex"));
        Assert.Equal(0, Time.timeScale);
        c.PauseAndBlur = false;
        Assert.Equal(-1, cam.cullingMask);
        Assert.All(pr, p => Assert.True(p.activeSelf));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ElementAnimation()
    {
        Host.Reset();
        var o = new GameObject();
        var oe = o.AddComponent<ObjectEnabler>();
        var done = 0;
        oe.OnOutCompleted.AddListener(() => done++);
        var g = El<Effector>(o);
        var f = El<FloorSlot>(o);
        oe.AnimateIn(o.transform);
        Assert.True(Is(f, "IN") && !Is(g, "IN"));
        Game.Frames(1, .06f);
        Assert.True(Is(g, "IN"));
        oe.InOut = false;
        Assert.True(Is(g, "OUT") && !Is(f, "OUT"));
        Game.Frames(1, .06f);
        Assert.True(Is(f, "OUT") && done == 0);
        Game.Frames(1, .06f);
        Assert.Equal(1, done);

        var r = new GameObject();
        r.SetActive(false);
        var ed = new GameObject().AddComponent<EnablerDisabler>();
        ed.Root = r;
        var a = El<GridElement>(ed.gameObject, false);
        var c = El<GridElement>(ed.gameObject, false);
        ed.InOut = true;
        Assert.True(r.activeSelf && a.gameObject.activeSelf && Is(a, "IN") && !c.gameObject.activeSelf);
        Game.Frames(1, .16f);
        Assert.True(Is(c, "IN"));
        ed.InOut = false;
        Assert.True(Is(a, "OUT") && !Is(c, "OUT"));
        Game.Frames(1, .16f);
        Assert.True(Is(c, "OUT") && r.activeSelf);
        Game.Frames(1, .16f);
        Assert.False(r.activeSelf);

        var fo = El<GridElement>(new GameObject()).transform.parent.gameObject.AddComponent<ForceInOut>();
        Assert.True(Is(fo, "IN"));
        fo.enabled = false;
        Assert.True(Is(fo, "OUT"));
    }
}
