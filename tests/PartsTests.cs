using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using static VectorExtensions;
using CE = CompositeAudioEvent.CompositeEntry;

public class PartsTests
{
    static T Add<T>(string n = "o") where T : Component => new GameObject(n).AddComponent<T>();
    static GameObject Off() { var g = new GameObject("off"); g.SetActive(false); return g; }
    static void F(int n = 1) => Game.Frames(n);
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static void Near(Vector3 e, Vector3 a) => True((e - a).magnitude < 1e-3f, e + " vs " + a);
    static string Out(Action a)
    {
        var o = Console.Out; var w = new StringWriter(); Console.SetOut(w);
        try { a(); } finally { Console.SetOut(o); }
        return w.ToString().Replace("\r", "");
    }
    static SimpleAudioEvent Sae(params AudioClip[] c) { var e = ScriptableObject.CreateInstance<SimpleAudioEvent>(); e.clips = c; return e; }
    static bool[] On(GameObject[] g) => g.Select(i => i.activeSelf).ToArray();

    [Fact]
    public void Audio()
    {
        Host.Reset();
        var s = Add<AudioSource>(); AudioClip a = Resources.Load<AudioClip>("A"), b = Resources.Load<AudioClip>("B");
        Sae().Play(s); Equal(0, s.PlayCount);
        var e = Sae(a, b);
        e.volume = new RangedFloat { minValue = .2f, maxValue = .4f };
        e.pitch = new RangedFloat { minValue = 1.5f, maxValue = 2 };
        var seen = new HashSet<AudioClip>();
        for (var i = 0; i < 40; i++) { e.Play(s); seen.Add(s.clip); InRange(s.volume, .2f, .4f); InRange(s.pitch, 1.5f, 2); }
        Equal((40, 2), (s.PlayCount, seen.Count));
        var c = ScriptableObject.CreateInstance<CompositeAudioEvent>(); c.Play(s); Equal(40, s.PlayCount);
        c.Entries = new[] { new CE { Event = Sae(a), Weight = 1 }, new CE { Event = Sae(b), Weight = 3 } };
        var na = 0; for (var i = 0; i < 4000; i++) { c.Play(s); if (s.clip == a) na++; }
        Equal(4040, s.PlayCount); InRange(na, 800, 1200);
    }

    [Fact]
    public void Rays()
    {
        Game.Start();
        var g = ResourceManager.RayRecipes.Settings(RayColor.Green);
        var v = Add<RayView>(); var r = Add<LaserRenderersRefs>(); r.transform.SetParent(v.transform);
        r.Ray = r.gameObject.AddComponent<Renderer>(); r.FakeLight = Add<Renderer>();
        r.Particles = new[] { r.gameObject.AddComponent<ParticleSystem>() };
        v.Init(new RaySegment { Color = RayColor.Green });
        Same(g.LaserMaterial, r.Ray.sharedMaterial); Same(g.FakeMaterial, r.FakeLight.sharedMaterial);
        var green = new Color(0, 1, 0);
        Equal(green, r.Particles[0].main.startColor.color);
        RayDestroyFx[] Fx() => SceneManager.GetActiveScene().GetRootGameObjects().Select(o => o.GetComponent<RayDestroyFx>()).Where(x => x).ToArray();
        var n = Fx().Length;
        foreach (var d in new[] { V(1, 0, 1), V(7, 3, 9), V(0, 0, 1), V(0, 0, 0), V(0, 0, -2), V(0, 0, 1), V(0, 0, 0), V(0, 5, .9f), V(0, 0, 1) }.Chunk(3))
            RayDestroyFx.Play(new RayDestroyFx.Data { Start = d[0], End = d[1], DebugDir = d[2], RayColor = RayColor.Green });
        var fx = Fx().Skip(n).Select(x => x.transform).ToArray();
        Single(fx); Near(V(1, 0, 1), fx[0].position);
        Near(V(.6f, 0, .8f), fx[0].rotation * V(0, 0, 1));
        Equal(5, fx[0].localScale.z);
        Equal(green, fx[0].GetComponent<ParticleSystem>().main.startColor.color);
        F(62); False(fx[0]);
    }

    [Fact]
    public void Geometry()
    {
        True(FrontHit(out var h, V(0, 0, 2), V(1, 0, 2.5f), V(0, 0, 0), V(1, 0, 4))); Near(V(1, 0, 3.25f), h);
        False(FrontHit(out h, V(0, 0, 2), V(0, 0, 2.5f), V(0, 0, 0), V(0, 0, 4)));
        False(FrontHit(out h, V(0, 0, 2), V(1, 0, 2), V(0, 0, 0), V(0, 0, 2)));
        True(LineLineIntersection2(out h, V(0, 5, 0), V(2, 0, 0), V(1, 0, -1), V(1, 0, 1))); Near(V(1, 0, 0), h);
        False(LineLineIntersection2(out h, V(0, 0, 0), V(2, 0, 0), V(0, 0, 1), V(2, 0, 1)));
        False(LineLineIntersection2(out h, V(0, 0, 0), V(2, 0, 0), V(2, 0, -1), V(2, 0, 1)));
        False(LineLineIntersection2(out h, V(0, 0, 0), V(2, 0, 0), V(1, 0, 0), V(1, 0, 2)));
        Near(V(-1.4142f, 0, -1.4142f), BisectorDir(V(2, 3, 0), V(0, 0, 0), V(0, 1, 1)));
        Near(V(0, 5, -1), V(1, 5, 0).Perp2D());
        Equal(new[] { true, false, false, true }, new[] { .5f.InsideInterval(), .0005f.InsideInterval(), .9995f.InsideInterval(), 2f.InsideInterval(1, 3) });
        Near(V(1, 0, 3), V(1, 2, 3).ForcePlaneXZ());
        Near(V(1, 2, 9), V(1, 2, 3).OverrideAtIndex(2, 9));
        Throws<IndexOutOfRangeException>(() => V(1, 2, 3).OverrideAtIndex(3, 0));
    }

    [Fact]
    public void Logger()
    {
        Host.Reset();
        RaytraceLogger l = null; GameObject g2 = null;
        var ex = new Exception("boom");
        var o = Out(() =>
        {
            l = Add<RaytraceLogger>();
            Debug.Log("a"); Debug.LogWarning("w"); Debug.LogError("e");
            Debug.logger.LogFormat(LogType.Assert, null, "x{0}", 1); Debug.logger.LogFormat(LogType.Exception, null, "ex");
            Debug.LogException(ex); g2 = Add<RaytraceLogger>().gameObject; F();
        });
        Equal(new[] { "Raytrace Logger Initialized", "a" }, l.LogOnly.Select(m => m.Text));
        Equal(new[] { "w", "e", "x1", "ex" }, new[] { l.WarningsOnly, l.ErrorsOnly, l.AssertsOnly, l.ExceptionOnly }.Select(m => m.Single().Text));
        Same(ex, l.Exceptions.Single());
        foreach (var s in new[] { "\na\n", "Warning: w", "Error: e", "Assert: x1", "boom" }) Contains(s, o);
        False(g2); Same(l, RaytraceLogger.Instance);
    }

    [Fact]
    public void Timers()
    {
        Host.Reset();
        var at = Add<ActionTimer>(); at.Delay = 1;
        int st = 0, en = 0, to = 0;
        at.OnStart.AddListener(() => st++); at.OnEnd.AddListener(() => en++);
        at.Do(); F(30); at.Do(); F(40);
        Equal((2, 0), (st, en));
        F(30); Equal(1, en);
        Time.timeScale = 0;
        var ti = Off().AddComponent<TimerInvoker>();
        ti.Timeout = .5f; ti.OnTimeout.AddListener(() => to++);
        Equal("", Out(ti.Play)); ti.gameObject.SetActive(true); ti.Play();
        var te = Off().AddComponent<TimerEnabler>();
        var it = te.Items = new[] { new GameObject(), new GameObject(), new GameObject() };
        var td = Off().AddComponent<TimerDisable>(); var tg = Off();
        Host.SetField(td, "_target", tg); Host.SetField(td, "_enableOnStart", true);
        te.gameObject.SetActive(true); td.gameObject.SetActive(true);
        var sd = Add<SelfDisable>(); var sx = Add<SelfDestruct>().gameObject;
        Equal(new[] { true, false, false }, On(it)); True(tg.activeSelf);
        F(20); Equal(new[] { true, true, false }, On(it)); Equal(0, to);
        F(20); Equal(new[] { true, true, true }, On(it)); Equal(1, to);
        True(tg.activeSelf && sd.enabled && sx); F(30);
        False(tg.activeSelf || sd.enabled || sd.gameObject.activeSelf || sx);
    }

    [Fact]
    public void SceneHelpers()
    {
        Host.Reset();
        var dis = Add<Disabler>().gameObject;
        False(dis.activeSelf); dis.SetActive(true); True(dis.activeSelf);
        var dd = Add<DontDelete>(); var plain = new GameObject();
        Host.RegisterScene(99, () => { }); SceneManager.LoadScene(99); F();
        True(dd && !plain);
        var z = Off(); z.transform.position = V(3, 1, 0);
        z.AddComponent<ZeroPositionAtStart>(); z.SetActive(true);
        Near(Vector3.zero, z.transform.position);
        var cg = Add<CanvasGroup>();
        Host.SetField(cg.gameObject.AddComponent<CanvasGroupAlphaAtStart>(), "_Group", cg);
        F(); Equal(0, cg.alpha);
        var n = new int[3];
        var ei = Add<EventInvoker>(); ei.Event.AddListener(() => n[0]++); ei.Invoke();
        var ed = Off().AddComponent<EnableDisableCallback>(); ed.Enable.AddListener(() => n[1]++); ed.Disable.AddListener(() => n[2]++);
        ed.gameObject.SetActive(true); ed.gameObject.SetActive(false);
        Equal(new[] { 1, 1, 1 }, n);
        var dc = Add<DebugCallback>(); Equal("hi\n", Out(() => { dc.Log("hi"); dc.Pause(); }));
        var sr = Add<SetRotate>(); sr._Rotation = V(0, 90, 0);
        sr.transform.SetParent(new GameObject().transform); sr.transform.parent.rotation = Quaternion.Euler(0, 45, 0);
        sr.SetRotation();
        Near(V(1, 0, 0), sr.transform.rotation * V(0, 0, 1));
    }

    [Fact]
    public void AnimBehaviours()
    {
        Host.Reset();
        var root = new GameObject().transform;
        var rs = Add<RayStarter>(); rs.transform.SetParent(root);
        var an = Off().AddComponent<Animator>(); an.transform.SetParent(root);
        var log = new List<string>();
        var ev = ScriptableObject.CreateInstance<AnimEvents>();
        foreach (var (x, c) in new[] { (ev.StateEnter, "E"), (ev.StateExit, "X"), (ev.StateUpdate, "U") }) x.AddListener(g => log.Add(c + g.name));
        var set = ScriptableObject.CreateInstance<RayStarterSet>(); set.Value = true;
        an.AddBehaviour(ev); an.AddBehaviour(set); an.AddBehaviour(ScriptableObject.CreateInstance<CallbacksTest>());
        var l1 = an.gameObject.AddComponent<AnimatorTransitionListener>(); var l2 = an.gameObject.AddComponent<AnimatorTransitionListener>();
        l1.StateA = "A"; l1.StateB = l2.StateB = "B";
        int c1 = 0, c2 = 0;
        l1.OnEnd.AddListener(() => c1++); l2.OnEnd.AddListener(() => c2++);
        an.gameObject.SetActive(true);
        var o = Out(() => { an.Play("A"); F(); });
        Equal(new[] { "Eoff", "Uoff" }, log); True(rs.On);
        Equal((3, 3), (o.Split("CallbacksTest.OnStateEnter").Length, o.Split("CallbacksTest.OnStateUpdate").Length));
        Equal((0, 0), (c1, c2));
        an.CrossFade("B", 1); F(); Equal((1, 1), (c1, c2));
        an.Play("C"); F(); Equal((1, 1), (c1, c2)); Contains("Xoff", log);
        an.CrossFade("B", 1); F(); Equal((1, 2), (c1, c2));
        an.Play("A"); an.CrossFade("D", 1); F(); Equal((1, 2), (c1, c2));
    }

    [Fact]
    public void RenderSettings()
    {
        Host.Reset();
        var l = Add<LaserLightingController>(); var rt = new RenderTexture(4, 4, 0);
        var f = new[] { "_floorSmooth", "_sideIntensity", "_floorIntensity", "_floorClip" };
        for (var i = 0; i < 4; i++) Host.SetField(l, f[i], 11f + i);
        Host.SetField(l, "_renderTex", rt);
        var cam = Add<Camera>(); cam.orthographicSize = 3;
        cam.gameObject.AddComponent<ShadowProjector>();
        var cl = Add<ColorLevelAtStart>();
        var m = new Material[3];
        var col = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
        var k = new[] { "_floor", "_obstacles", "_back" };
        for (var i = 0; i < 3; i++) { Host.SetField(cl, k[i] + "Material", m[i] = new Material(Shader.Find("s"))); Host.SetField(cl, k[i] + "Color", col[i]); }
        F();
        Equal(new[] { 11f, 12, 13, 14, 3 }, new[] { "_FloorSmooth", "_SideIntensity", "_FloorIntensity", "_FloorClip", "_ShadowProjSize" }.Select(Shader.GetGlobalFloat));
        Same(rt, Shader.GetGlobalTexture("_RenderTex"));
        Host.SetField(l, "_floorClip", 7f); l.SetLightParams(); Equal(7, Shader.GetGlobalFloat("_FloorClip"));
        m[0].SetColor("_Color", default);
        cam.orthographicSize = 4; cam.transform.position = V(0, 10, 0); F();
        Equal(4, Shader.GetGlobalFloat("_ShadowProjSize"));
        Equal((cam.cameraToWorldMatrix * cam.projectionMatrix).inverse, Shader.GetGlobalMatrix("_ProjectorMtx"));
        Equal(col, m.Select(x => x.GetColor("_Color")));
    }

    [Fact]
    public void Localisation()
    {
        foreach (var ru in new[] { false, true })
        {
            Host.Reset(); if (ru) Host.SystemLanguage = SystemLanguage.Russian;
            var t = Add<Text>(); t.text = "Hi";
            var font = new Font(); var tl = t.gameObject.AddComponent<SimpleTextLocalisation>();
            Host.SetField(tl, "_localeText", "RU"); Host.SetField(tl, "m_Font", font);
            var im = Add<Image>(); var sp = Resources.Load<Sprite>("S");
            Host.SetField(im.gameObject.AddComponent<SimpleImageLocalization>(), "_overrideSprite", sp);
            F();
            Equal((ru ? "RU" : "Hi", ru ? FontStyle.Bold : FontStyle.Normal), (t.text, t.fontStyle));
            Same(ru ? font : null, t.font); Same(ru ? sp : null, im.overrideSprite);
        }
    }

    [Fact]
    public void Helpers()
    {
        Host.Reset();
        Equal(new[] { 1, 3, 7, 6, 2, 5, 4 }, 1.Traverse(i => i < 4 ? new[] { 2 * i, 2 * i + 1 } : new int[0]));
        Equal(new[] { "abc", "bc", "c" }, "abc".Traverse(s => s.Length > 1 ? s.Substring(1) : null));
        Equal(9018, Extensions.GenerateHashCode(1, 2));
        var go = new GameObject("x");
        Same(go, go.Override(o => o.name = "y")); Equal("y", go.name);
        Equal("5\n", Out(() => Equal(5, 5.Log())));
        var p = Add<Text>("top"); p.transform.position = V(5, 0, 0);
        var pre = Add<Image>(); pre.transform.position = V(1, 2, 3); pre.transform.localScale = V(2, 2, 2);
        var c = p.InstantiateAsChild(pre);
        Same(p.transform, c.transform.parent);
        Near(V(5, 0, 0), c.transform.position); Near(Vector3.one, c.transform.localScale);
        Equal("top", c.gameObject.GetTopParentName());
        Same(p, p.gameObject.GetOrAddComponent<Text>());
        True(p.gameObject.GetOrAddComponent<Button>());
        Near(V(5, 0, 0), p.transform.CreateChildTransform().position);
        var k = p.transform.CreateChildTransform(false);
        Same(p.transform, k.parent); Near(Vector3.zero, k.position);
        var e = new UnityEvent(); var t = new[] { Add<Text>(), Add<Text>() }; var r = 0;
        e.AddPersistentListener(t[0], "text", "a"); e.AddPersistentListener(t[1], "text", "b"); e.AddListener(() => r++);
        e.SetPersistentListenersState(UnityEventCallState.Off); e.Invoke();
        Equal((1, "", ""), (r, t[0].text, t[1].text));
        e.SetPersistentListenersState(UnityEventCallState.RuntimeOnly); e.Invoke();
        Equal((2, "a", "b"), (r, t[0].text, t[1].text));
    }

    [Fact]
    public void PlayGamesClient()
    {
        Host.Reset(); Host.IsEditor = true;
        IsType<DummyClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient(default));
        Host.IsEditor = false;
        IsType<NativeClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient(default));
    }
}
