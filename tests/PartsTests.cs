/*
 * Exercises small game components and helpers through xUnit facts, each building its own
 * GameObjects, assets and listeners in code, then checking resulting state, console text or global
 * shader values. Most facts begin with Host.Reset; Rays calls Game.Start instead, and Geometry
 * needs no setup. Game.Frames is how time moves forward, so the frame counts in the asserts are
 * part of what is being checked. Host.SetField writes serialized private fields by name, so those
 * strings must match the component's field names exactly. Shared helpers create components,
 * capture console output and compare vectors within a small tolerance.
 */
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

public class PartsTests
{
    /// <summary>
    /// Builds a new GameObject with the given name and attaches one T; the name matters only where
    /// a test reads it back, as Helpers does with "top".
    /// </summary>
    static T Create<T>(string name = "o") where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Used where a component must be configured before its object activates, so its enable and
    /// start callbacks run at SetActive(true); the name "off" shows up in AnimBehaviours' log
    /// entries.
    /// </summary>
    static GameObject Inactive() => Game.NewObject("off", null, false);

    static Vector3 Vector(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// Passes when the two vectors are less than 0.001 apart; the failure message shows both.
    /// </summary>
    static void AssertNear(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " vs " + actual);

    /// <summary>
    /// Redirects Console.Out to a StringWriter while action runs and returns what was written, with
    /// carriage returns removed so expected text can use plain \n. The finally block restores the
    /// previous writer even when action throws.
    /// </summary>
    static string ConsoleOutput(Action action)
    {
        var original = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }
        return writer.ToString().Replace("\r", "");
    }

    /// <summary>
    /// Called with no clips it yields an empty array, which Audio uses to check that playing
    /// nothing leaves PlayCount at zero.
    /// </summary>
    static SimpleAudioEvent AudioEventOf(params AudioClip[] clips)
    {
        var audioEvent = ScriptableObject.CreateInstance<SimpleAudioEvent>();
        audioEvent.clips = clips;
        return audioEvent;
    }

    /// <summary>
    /// Timers compares the result against strings such as "110", one character per object in array
    /// order.
    /// </summary>
    static string ActiveFlags(GameObject[] objects) => Game.Flags(objects.Select(item => item.activeSelf));

    [Fact]
    public void Audio()
    {
        Host.Reset();
        var source = Create<AudioSource>();
        var clipA = Resources.Load<AudioClip>("A");
        var clipB = Resources.Load<AudioClip>("B");
        // An event with no clips must not play, so PlayCount stays 0.
        AudioEventOf().Play(source);
        Assert.Equal(0, source.PlayCount);
        var simple = AudioEventOf(clipA, clipB);
        simple.volume = new RangedFloat { minValue = .2f, maxValue = .4f };
        simple.pitch = new RangedFloat { minValue = 1.5f, maxValue = 2 };
        var seen = new HashSet<AudioClip>();
        // Each of 40 plays must keep volume inside [.2, .4] and pitch inside [1.5, 2], and across
        // all plays both clips must be chosen at least once.
        for (var i = 0; i < 40; i++)
        {
            simple.Play(source);
            seen.Add(source.clip);
            Assert.InRange(source.volume, .2f, .4f);
            Assert.InRange(source.pitch, 1.5f, 2);
        }
        Assert.Equal(40, source.PlayCount);
        Assert.Equal(2, seen.Count);
        // A composite with no Entries is played once and PlayCount must still be 40.
        var composite = ScriptableObject.CreateInstance<CompositeAudioEvent>();
        composite.Play(source);
        Assert.Equal(40, source.PlayCount);
        composite.Entries = new[]
        {
            new CompositeAudioEvent.CompositeEntry { Event = AudioEventOf(clipA), Weight = 1 },
            new CompositeAudioEvent.CompositeEntry { Event = AudioEventOf(clipB), Weight = 3 },
        };
        // Weights 1 and 3 give clip A an expected share of 1/4, about 1000 of 4000 plays; the 800
        // to 1200 window allows sampling noise but fails an even split (2000) or an inverted one
        // (3000).
        var playedA = 0;
        for (var i = 0; i < 4000; i++)
        {
            composite.Play(source);
            if (source.clip == clipA)
                playedA++;
        }
        // Each composite play reaches the source exactly once: 40 earlier plays plus 4000 gives
        // 4040.
        Assert.Equal(4040, source.PlayCount);
        Assert.InRange(playedA, 800, 1200);
    }

    [Fact]
    public void Rays()
    {
        Game.Start();
        var settings = ResourceManager.RayRecipes.Settings(RayColor.Green);
        var view = Create<RayView>();
        var refs = Create<LaserRenderersRefs>();
        // refs sits under view, and Init on the view must find these renderers and particles and
        // apply the green materials and colour.
        refs.transform.SetParent(view.transform);
        refs.Ray = refs.gameObject.AddComponent<Renderer>();
        refs.FakeLight = Create<Renderer>();
        refs.Particles = new[] { refs.gameObject.AddComponent<ParticleSystem>() };
        view.Init(new RaySegment { Color = RayColor.Green });
        Assert.Same(settings.LaserMaterial, refs.Ray.sharedMaterial);
        Assert.Same(settings.FakeMaterial, refs.FakeLight.sharedMaterial);
        var green = new Color(0, 1, 0);
        Assert.Equal(green, refs.Particles[0].main.startColor.color);
        // Counting effects before the calls and skipping that many afterwards isolates the ones
        // the three PlayDestroy calls create.
        RayDestroyFx[] Effects() => SceneManager.GetActiveScene().GetRootGameObjects().Select(root => root.GetComponent<RayDestroyFx>()).Where(effect => effect).ToArray();
        void PlayDestroy(Vector3 start, Vector3 end, Vector3 direction) => RayDestroyFx.Play(new RayDestroyFx.Data { Start = start, End = end, DebugDir = direction, RayColor = RayColor.Green });
        var before = Effects().Length;
        // Three destroy effects are requested but exactly one new effect must appear, from the
        // first call; the other two produce none.
        PlayDestroy(Vector(1, 0, 1), Vector(7, 3, 9), Vector(0, 0, 1));
        PlayDestroy(Vector3.zero, Vector(0, 0, -2), Vector(0, 0, 1));
        PlayDestroy(Vector3.zero, Vector(0, 5, .9f), Vector(0, 0, 1));
        var effect = Assert.Single(Effects().Skip(before)).transform;
        // The first call runs from (1,0,1) to (7,3,9); its XZ offset (6,8) has length 10, so the
        // effect faces (.6,0,.8) with height ignored, and its z scale of 5 is half that length.
        AssertNear(Vector(1, 0, 1), effect.position);
        AssertNear(Vector(.6f, 0, .8f), effect.rotation * Vector(0, 0, 1));
        Assert.Equal(5, effect.localScale.z);
        Assert.Equal(green, effect.GetComponent<ParticleSystem>().main.startColor.color);
        // After 62 frames the effect object must already be destroyed, so it removes itself
        // without further calls.
        Game.Frames(62);
        Assert.False(effect);
    }

    [Fact]
    public void Geometry()
    {
        Assert.True(VectorExtensions.FrontHit(out var hit, Vector(0, 0, 2), Vector(1, 0, 2.5f), Vector3.zero, Vector(1, 0, 4)));
        AssertNear(Vector(1, 0, 3.25f), hit);
        // The two false cases are collinear lines and a pair with identical end points.
        Assert.False(VectorExtensions.FrontHit(out hit, Vector(0, 0, 2), Vector(0, 0, 2.5f), Vector3.zero, Vector(0, 0, 4)));
        Assert.False(VectorExtensions.FrontHit(out hit, Vector(0, 0, 2), Vector(1, 0, 2), Vector3.zero, Vector(0, 0, 2)));
        // The pair crosses at x = 1 in the XZ plane, and the hit comes back with y = 0 even though
        // the first segment starts at height 5.
        Assert.True(VectorExtensions.LineLineIntersection(out hit, Vector(0, 5, 0), Vector(2, 0, 0), Vector(1, 0, -1), Vector(1, 0, 1)));
        AssertNear(Vector(1, 0, 0), hit);
        // No hit for parallel segments, or where the crossing lands exactly on an end: x = 2 of
        // the first segment, or z = 0, the start of the second.
        Assert.False(VectorExtensions.LineLineIntersection(out hit, Vector3.zero, Vector(2, 0, 0), Vector(0, 0, 1), Vector(2, 0, 1)));
        Assert.False(VectorExtensions.LineLineIntersection(out hit, Vector3.zero, Vector(2, 0, 0), Vector(2, 0, -1), Vector(2, 0, 1)));
        Assert.False(VectorExtensions.LineLineIntersection(out hit, Vector3.zero, Vector(2, 0, 0), Vector(1, 0, 0), Vector(1, 0, 2)));
        AssertNear(Vector(-1.4142f, 0, -1.4142f), VectorExtensions.BisectorDir(Vector(2, 3, 0), Vector3.zero, Vector(0, 1, 1)));
        // x and z turn a quarter turn, (x, z) to (z, -x), while y passes through unchanged.
        AssertNear(Vector(0, 5, -1), Vector(1, 5, 0).Perp2D());
        // The default interval rejects values as close as .0005 to either 0 or 1.
        Assert.True(.5f.InsideInterval());
        Assert.False(.0005f.InsideInterval());
        Assert.False(.9995f.InsideInterval());
        Assert.True(2f.InsideInterval(1, 3));
        AssertNear(Vector(1, 0, 3), Vector(1, 2, 3).ForcePlaneXZ());
        AssertNear(Vector(1, 2, 9), Vector(1, 2, 3).OverrideAtIndex(2, 9));
        // Index 3 throws IndexOutOfRangeException, as Vector3's own indexer does.
        Assert.Throws<IndexOutOfRangeException>(() => Vector(1, 2, 3).OverrideAtIndex(3, 0));
    }

    [Fact]
    public void Logger()
    {
        Host.Reset();
        // Both loggers are assigned inside the captured action so that everything they print,
        // creation included, ends up in output.
        RaytraceLogger logger = null;
        GameObject secondLogger = null;
        var exception = new Exception("boom");
        var output = ConsoleOutput(() =>
        {
            logger = Create<RaytraceLogger>();
            Debug.Log("a");
            Debug.LogWarning("w");
            Debug.LogError("e");
            // The {0} placeholder is filled before storage, so the asserts expect "x1".
            Debug.logger.LogFormat(LogType.Assert, null, "x{0}", 1);
            Debug.logger.LogFormat(LogType.Exception, null, "ex");
            Debug.LogException(exception);
            // A second logger is created after the first; after one frame its object must be
            // destroyed and Instance must still be the first.
            secondLogger = Create<RaytraceLogger>().gameObject;
            Game.Frames();
        });
        // The first LogOnly entry is the logger's own start-up message, stored before "a".
        Assert.Equal(new[] { "Raytrace Logger Initialized", "a" }, logger.LogOnly.Select(message => message.Text));
        var single = new[] { logger.WarningsOnly, logger.ErrorsOnly, logger.AssertsOnly, logger.ExceptionOnly };
        // ExceptionOnly holds only the LogFormat text "ex"; the exception passed to LogException
        // goes to Exceptions as the same instance instead.
        Assert.Equal(new[] { "w", "e", "x1", "ex" }, single.Select(messages => messages.Single().Text));
        Assert.Same(exception, logger.Exceptions.Single());
        // Warnings, errors and asserts carry a type prefix on the console, plain logs stand on
        // their own line, and the exception shows its message.
        foreach (var expected in new[] { "\na\n", "Warning: w", "Error: e", "Assert: x1", "boom" })
            Assert.Contains(expected, output);
        Assert.False(secondLogger);
        Assert.Same(logger, RaytraceLogger.Instance);
    }

    [Fact]
    public void Timers()
    {
        Host.Reset();
        var timer = Create<ActionTimer>();
        timer.Delay = 1;
        int starts = 0, ends = 0, timeouts = 0;
        timer.OnStart.AddListener(() => starts++);
        timer.OnEnd.AddListener(() => ends++);
        // Do is called twice, 30 frames apart; OnStart fires both times but OnEnd fires once,
        // after frame 70 and by frame 100.
        timer.Do();
        Game.Frames(30);
        timer.Do();
        Game.Frames(40);
        Assert.Equal(2, starts);
        Assert.Equal(0, ends);
        Game.Frames(30);
        Assert.Equal(1, ends);
        // With timeScale at 0 the timers below still fire, so their countdowns do not depend on
        // scaled time.
        Time.timeScale = 0;
        var invoker = Inactive().AddComponent<TimerInvoker>();
        invoker.Timeout = .5f;
        invoker.OnTimeout.AddListener(() => timeouts++);
        // Play on the still-inactive invoker must print nothing.
        Assert.Equal("", ConsoleOutput(invoker.Play));
        invoker.gameObject.SetActive(true);
        invoker.Play();
        var enabler = Inactive().AddComponent<TimerEnabler>();
        var items = enabler.Items = new[] { new GameObject(), new GameObject(), new GameObject() };
        var disabler = Inactive().AddComponent<TimerDisable>();
        var target = Inactive();
        Host.SetField(disabler, "_target", target);
        Host.SetField(disabler, "_enableOnStart", true);
        enabler.gameObject.SetActive(true);
        disabler.gameObject.SetActive(true);
        var selfDisable = Create<SelfDisable>();
        var destructed = Create<SelfDestruct>().gameObject;
        // Right after activation only the first item is on and the disabler has switched its
        // target on; the second item follows by frame 20, the third and the .5 timeout by frame
        // 40.
        Assert.Equal("100", ActiveFlags(items));
        Assert.True(target.activeSelf);
        Game.Frames(20);
        Assert.Equal("110", ActiveFlags(items));
        Assert.Equal(0, timeouts);
        Game.Frames(20);
        Assert.Equal("111", ActiveFlags(items));
        Assert.Equal(1, timeouts);
        Assert.True(target.activeSelf);
        Assert.True(selfDisable.enabled);
        Assert.True(destructed);
        // Between frames 40 and 70 the disabler turns its target off, SelfDisable disables both
        // itself and its object, and SelfDestruct's object is destroyed.
        Game.Frames(30);
        Assert.False(target.activeSelf);
        Assert.False(selfDisable.enabled);
        Assert.False(selfDisable.gameObject.activeSelf);
        Assert.False(destructed);
    }

    [Fact]
    public void SceneHelpers()
    {
        Host.Reset();
        // Disabler switches its object off as soon as it is added, yet the object can then be
        // reactivated.
        var disabled = Create<Disabler>().gameObject;
        Assert.False(disabled.activeSelf);
        disabled.SetActive(true);
        Assert.True(disabled.activeSelf);
        var dontDelete = Create<DontDelete>();
        var plain = new GameObject();
        // Loading scene 99 replaces the scene: after one frame the DontDelete object survives and
        // the plain object is destroyed.
        Host.RegisterScene(99, () => { });
        SceneManager.LoadScene(99);
        Game.Frames();
        Assert.True(dontDelete);
        Assert.False(plain);
        var zeroed = Inactive();
        zeroed.transform.position = Vector(3, 1, 0);
        zeroed.AddComponent<ZeroPositionAtStart>();
        zeroed.SetActive(true);
        // The position is cleared as soon as the object activates, with no frame in between.
        AssertNear(Vector3.zero, zeroed.transform.position);
        var group = Create<CanvasGroup>();
        Host.SetField(group.gameObject.AddComponent<CanvasGroupAlphaAtStart>(), "_Group", group);
        Game.Frames();
        // After one frame the group referenced through _Group has alpha 0.
        Assert.Equal(0, group.alpha);
        int invokes = 0, enables = 0, disables = 0;
        var invoker = Create<EventInvoker>();
        invoker.Event.AddListener(() => invokes++);
        invoker.Invoke();
        var callback = Inactive().AddComponent<EnableDisableCallback>();
        callback.Enable.AddListener(() => enables++);
        callback.Disable.AddListener(() => disables++);
        // One activation and one deactivation give one Enable and one Disable call.
        callback.gameObject.SetActive(true);
        callback.gameObject.SetActive(false);
        Assert.Equal(1, invokes);
        Assert.Equal(1, enables);
        Assert.Equal(1, disables);
        var debug = Create<DebugCallback>();
        // Log writes its text to the console, while Pause writes nothing.
        Assert.Equal("hi\n", ConsoleOutput(() =>
        {
            debug.Log("hi");
            debug.Pause();
        }));
        var rotate = Create<SetRotate>();
        rotate._Rotation = Vector(0, 90, 0);
        rotate.transform.SetParent(new GameObject().transform);
        rotate.transform.parent.rotation = Quaternion.Euler(0, 45, 0);
        // The parent yaws 45 degrees and _Rotation asks for 90; forward ends at (1,0,0), a world
        // yaw of 90 rather than the 135 a local rotation would give.
        rotate.SetRotation();
        AssertNear(Vector(1, 0, 0), rotate.transform.rotation * Vector(0, 0, 1));
    }

    [Fact]
    public void AnimBehaviours()
    {
        Host.Reset();
        var root = new GameObject().transform;
        var starter = Create<RayStarter>();
        starter.transform.SetParent(root);
        var animator = Inactive().AddComponent<Animator>();
        animator.transform.SetParent(root);
        var log = new List<string>();
        var events = ScriptableObject.CreateInstance<AnimEvents>();
        // Each state callback logs a one-letter prefix plus the name of the object it receives.
        foreach (var (state, prefix) in new[] { (events.StateEnter, "E"), (events.StateExit, "X"), (events.StateUpdate, "U") })
            state.AddListener(target => log.Add(prefix + target.name));
        // Value is true, and the sibling starter under the same root must read On after the first
        // state runs.
        var starterSet = ScriptableObject.CreateInstance<RayStarterSet>();
        starterSet.Value = true;
        animator.AddBehaviour(events);
        animator.AddBehaviour(starterSet);
        animator.AddBehaviour(ScriptableObject.CreateInstance<CallbacksTest>());
        var listenerAB = animator.gameObject.AddComponent<AnimatorTransitionListener>();
        var listenerB = animator.gameObject.AddComponent<AnimatorTransitionListener>();
        listenerAB.StateA = "A";
        listenerAB.StateB = listenerB.StateB = "B";
        int endsAB = 0, endsB = 0;
        string EndCounts() => $"{endsAB}{endsB}";
        listenerAB.OnEnd.AddListener(() => endsAB++);
        listenerB.OnEnd.AddListener(() => endsB++);
        animator.gameObject.SetActive(true);
        var output = ConsoleOutput(() =>
        {
            animator.Play("A");
            Game.Frames();
        });
        Assert.Equal(new[] { "Eoff", "Uoff" }, log);
        Assert.True(starter.On);
        // Split giving 3 pieces means each CallbacksTest message occurs twice.
        Assert.Equal(3, output.Split("CallbacksTest.OnStateEnter").Length);
        Assert.Equal(3, output.Split("CallbacksTest.OnStateUpdate").Length);
        Assert.Equal("00", EndCounts());
        // listenerAB counts a crossfade from A into B, listenerB any crossfade into B: after C, a
        // crossfade to B raises only listenerB (12), and one to D raises neither.
        animator.CrossFade("B", 1);
        Game.Frames();
        Assert.Equal("11", EndCounts());
        animator.Play("C");
        Game.Frames();
        Assert.Equal("11", EndCounts());
        Assert.Contains("Xoff", log);
        animator.CrossFade("B", 1);
        Game.Frames();
        Assert.Equal("12", EndCounts());
        animator.Play("A");
        animator.CrossFade("D", 1);
        Game.Frames();
        Assert.Equal("12", EndCounts());
    }

    [Fact]
    public void RenderSettings()
    {
        Host.Reset();
        var lighting = Create<LaserLightingController>();
        var texture = new RenderTexture(4, 4, 0);
        var fields = new[] { "_floorSmooth", "_sideIntensity", "_floorIntensity", "_floorClip" };
        // The four fields get 11, 12, 13 and 14 in order, and after the first frame they must
        // appear as the matching global floats, followed by the camera's orthographic size of 3.
        for (var i = 0; i < 4; i++)
            Host.SetField(lighting, fields[i], 11f + i);
        Host.SetField(lighting, "_renderTex", texture);
        var camera = Create<Camera>();
        camera.orthographicSize = 3;
        camera.gameObject.AddComponent<ShadowProjector>();
        var colorLevel = Create<ColorLevelAtStart>();
        var materials = new Material[3];
        var colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
        var prefixes = new[] { "_floor", "_obstacles", "_back" };
        for (var i = 0; i < 3; i++)
        {
            materials[i] = new Material(Shader.Find("s"));
            Host.SetField(colorLevel, prefixes[i] + "Material", materials[i]);
            Host.SetField(colorLevel, prefixes[i] + "Color", colors[i]);
        }
        Game.Frames();
        var globals = new[] { "_FloorSmooth", "_SideIntensity", "_FloorIntensity", "_FloorClip", "_ShadowProjSize" };
        Assert.Equal(new[] { 11f, 12, 13, 14, 3 }, globals.Select(Shader.GetGlobalFloat));
        Assert.Same(texture, Shader.GetGlobalTexture("_RenderTex"));
        Host.SetField(lighting, "_floorClip", 7f);
        // SetLightParams republishes on demand, so _FloorClip becomes 7 without a frame.
        lighting.SetLightParams();
        Assert.Equal(7, Shader.GetGlobalFloat("_FloorClip"));
        // The floor colour is cleared here, yet after the next frame all three materials report
        // their configured colours again, so the colours are reapplied after start.
        materials[0].SetColor("_Color", default);
        camera.orthographicSize = 4;
        camera.transform.position = Vector(0, 10, 0);
        Game.Frames();
        Assert.Equal(4, Shader.GetGlobalFloat("_ShadowProjSize"));
        // The projector publishes the new size 4 and the inverse of cameraToWorldMatrix times
        // projectionMatrix.
        Assert.Equal((camera.cameraToWorldMatrix * camera.projectionMatrix).inverse, Shader.GetGlobalMatrix("_ProjectorMtx"));
        Assert.Equal(colors, materials.Select(material => material.GetColor("_Color")));
    }

    [Fact]
    public void Localisation()
    {
        // The same setup runs twice, the second time with Russian as the system language.
        foreach (var russian in new[] { false, true })
        {
            Host.Reset();
            if (russian)
                Host.SystemLanguage = SystemLanguage.Russian;
            var text = Create<Text>();
            text.text = "Hi";
            var font = new Font();
            var localisation = text.gameObject.AddComponent<SimpleTextLocalisation>();
            Host.SetField(localisation, "_localeText", "RU");
            Host.SetField(localisation, "m_Font", font);
            var image = Create<Image>();
            var sprite = Resources.Load<Sprite>("S");
            Host.SetField(image.gameObject.AddComponent<SimpleImageLocalization>(), "_overrideSprite", sprite);
            Game.Frames();
            // Only in Russian does the text become "RU" in bold with the given font and the image
            // get the override sprite; otherwise all keep their defaults.
            Assert.Equal(russian ? "RU" : "Hi", text.text);
            Assert.Equal(russian ? FontStyle.Bold : FontStyle.Normal, text.fontStyle);
            Assert.Same(russian ? font : null, text.font);
            Assert.Same(russian ? sprite : null, image.overrideSprite);
        }
    }

    [Fact]
    public void Helpers()
    {
        Host.Reset();
        // The start node comes first, then descendants depth-first with the last child expanded
        // first: 1 gives 2 and 3, 3 gives 6 and 7, and 7 comes out before 6, so 1,3,7,6,2,5,4;
        // nodes from 4 up have no children.
        Assert.Equal(new[] { 1, 3, 7, 6, 2, 5, 4 }, 1.Traverse(node => node < 4 ? new[] { 2 * node, 2 * node + 1 } : new int[0]));
        // A null result ends the walk, so each word yields its tail until a single letter remains.
        Assert.Equal(new[] { "abc", "bc", "c" }, "abc".Traverse(word => word.Length > 1 ? word.Substring(1) : null));
        Assert.Equal(9018, Extensions.GenerateHashCode(1, 2));
        var renamed = new GameObject("x");
        // Override runs the action on the object and returns the same object.
        Assert.Same(renamed, renamed.Override(target => target.name = "y"));
        Assert.Equal("y", renamed.name);
        // Log prints the value and returns it unchanged.
        Assert.Equal("5\n", ConsoleOutput(() => Assert.Equal(5, 5.Log())));
        var parent = Create<Text>("top");
        parent.transform.position = Vector(5, 0, 0);
        var prefab = Create<Image>();
        prefab.transform.position = Vector(1, 2, 3);
        prefab.transform.localScale = Vector(2, 2, 2);
        // The copy lands under the parent at the parent's position (5,0,0) with scale one, not at
        // the prefab's (1,2,3) with scale 2.
        var child = parent.InstantiateAsChild(prefab);
        Assert.Same(parent.transform, child.transform.parent);
        AssertNear(Vector(5, 0, 0), child.transform.position);
        AssertNear(Vector3.one, child.transform.localScale);
        Assert.Equal("top", child.gameObject.GetTopParentName());
        // The existing Text is returned, while a missing Button is added.
        Assert.Same(parent, parent.gameObject.GetOrAddComponent<Text>());
        Assert.True(parent.gameObject.GetOrAddComponent<Button>());
        AssertNear(Vector(5, 0, 0), parent.transform.CreateChildTransform().position);
        // With false the new child stays at the world origin instead of the parent's position.
        var created = parent.transform.CreateChildTransform(false);
        Assert.Same(parent.transform, created.parent);
        AssertNear(Vector3.zero, created.position);
        var unityEvent = new UnityEvent();
        var textA = Create<Text>();
        var textB = Create<Text>();
        var calls = 0;
        unityEvent.AddPersistentListener(textA, "text", "a");
        unityEvent.AddPersistentListener(textB, "text", "b");
        unityEvent.AddListener(() => calls++);
        // Off silences only the persistent text setters; the runtime listener still runs, and
        // RuntimeOnly lets the setters write "a" and "b".
        unityEvent.SetPersistentListenersState(UnityEventCallState.Off);
        unityEvent.Invoke();
        Assert.Equal(1, calls);
        Assert.Equal("", textA.text);
        Assert.Equal("", textB.text);
        unityEvent.SetPersistentListenersState(UnityEventCallState.RuntimeOnly);
        unityEvent.Invoke();
        Assert.Equal(2, calls);
        Assert.Equal("a", textA.text);
        Assert.Equal("b", textB.text);
    }

    [Fact]
    public void PlayGamesClient()
    {
        Host.Reset();
        Host.IsEditor = true;
        // The factory returns DummyClient when Host.IsEditor is true and NativeClient otherwise.
        Assert.IsType<DummyClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient(default));
        Host.IsEditor = false;
        Assert.IsType<NativeClient>(PlayGamesClientFactory.GetPlatformPlayGamesClient(default));
    }
}
