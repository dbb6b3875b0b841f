/*
 * Tests the DOE animation components by building objects in code, setting the fields an inspector
 * would set, activating the root so its components wake, then stepping time with PlayerLoop.Run
 * and checking sprite alpha, scale, texture offsets and completion counts. Before a command, a
 * manager is set as an animation's Source; the manager is a DOEExecutorComponent whose OnComplete
 * bumps a counter. Its CountOfPlayingDOE and that counter show how runs are reported upward
 * through nested managers. Helpers.NewScene starts each test from an empty scene, and the assembly
 * runs tests one at a time because game and scene state live in statics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DOE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The DOE animation framework, its tweens and scene switching, run on the engine stand-in's frames.</summary>
public class AnimationTests
{
    /// <summary>An inactive root: its components wake when the test activates it, as at scene load.</summary>
    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        // Deactivate before any component is added, so the fields a test sets are in place when
        // activation wakes the components.
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // The child is never activated itself, so its components depend on the root being
        // activated.
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>A sprite and a DOEAnimation fading it linearly to alpha 0, as set in the inspector.</summary>
    static DOEAnimation FadeAnim(GameObject go, float duration, string id = "")
    {
        var anim = go.AddComponent<DOEAnimation>();
        anim.animationType = DOTweenAnimationType.Fade;
        anim.target = go.AddComponent<tk2dSprite>();
        anim.duration = duration;
        anim.id = id;
        anim.easeType = Ease.Linear;
        // With autoPlay off, nothing runs until a DOE command. With autoKill off, the tween is
        // kept after it completes, so it can be rewound, replayed or played backwards.
        anim.autoPlay = false;
        anim.autoKill = false;
        anim.isValid = true;
        return anim;
    }

    static float Alpha(Component c)
    {
        // Reads through tk2dBaseSprite, so the same probe serves tk2dSprite and tk2dSlicedSprite
        // targets.
        return c.GetComponent<tk2dBaseSprite>().color.a;
    }

    static DOEExecutorComponent Manager(Action onComplete)
    {
        // Lives on its own object, apart from the animated roots, so its count only changes
        // through runs reported to it.
        var manager = new GameObject("manager").AddComponent<DOEExecutorComponent>();
        manager.OnComplete = onComplete;
        return manager;
    }

    static DOEData Data(DOETweenCreatorTypes type, params float[] data)
    {
        return new DOEData { Type = type, Data = data };
    }

    [Fact]
    public void AnimationPlaysAndReportsEachRunToItsManager()
    {
        Helpers.NewScene();
        var root = Root("anim");
        var anim = FadeAnim(root, 0.4f);
        root.SetActive(true);
        int done = 0;
        var manager = Manager(() => done++);

        // Source has to be set before the command, because the run started by the command is the
        // one counted on this manager.
        anim.Source = manager;
        anim.DOERestart();
        Assert.Equal(1, manager.CountOfPlayingDOE);
        // 0.2 s into a 0.4 s linear fade from 1 to 0 leaves alpha near 0.5.
        PlayerLoop.Run(0.2f);
        Assert.InRange(Alpha(anim), 0.4f, 0.6f);
        anim.DOEPause();
        // While paused, 0.1 s more of frames leaves alpha where it was.
        PlayerLoop.Run(0.1f);
        Assert.InRange(Alpha(anim), 0.4f, 0.6f);
        anim.DOEPlay();
        // 0.2 s remain; 0.45 s finishes with margin. The count drops to 0 and OnComplete fires
        // once.
        PlayerLoop.Run(0.45f);
        Assert.Equal(0f, Alpha(anim));
        Assert.Equal(0, manager.CountOfPlayingDOE);
        Assert.Equal(1, done);
        anim.DOERewind();
        anim.DOEPlay(); // a play from idle is a run too
        Assert.Equal(1, manager.CountOfPlayingDOE);
        PlayerLoop.Run(0.45f);
        Assert.Equal(0f, Alpha(anim));
        Assert.Equal(2, done);

        // Played backwards from the faded end, alpha climbs back to 1, and that completion counts
        // as a third run.
        anim.DOEPlayBackwards();
        PlayerLoop.Run(0.45f);
        Assert.Equal(1f, Alpha(anim));
        Assert.Equal(3, done);
        // For a backwards tween the start is the completed end and the other way round.
        anim.DOERewind();
        Assert.Equal(0f, Alpha(anim));
        // After a backwards play, Complete jumps to the tween's start value, alpha 1.
        anim.DOEComplete();
        Assert.Equal(1f, Alpha(anim));
    }

    [Fact]
    public void RestartOrFlipReversesARunningAnimationAndItsWait()
    {
        Helpers.NewScene();
        var root = Root("anim");
        var anim = FadeAnim(root, 1f);
        root.SetActive(true);
        int done = 0;
        anim.Source = Manager(() => done++);

        // From idle this restarts the 1 s fade from alpha 1; after 0.3 s alpha is about 0.7.
        anim.DOERestartOrFlip();
        PlayerLoop.Run(0.3f);
        // A second call mid-run flips the direction. 0.2 s back brings alpha to about 0.9, and
        // done stays 0 because the same run goes on.
        anim.DOERestartOrFlip();
        PlayerLoop.Run(0.2f);
        Assert.InRange(Alpha(anim), 0.85f, 0.95f);
        Assert.Equal(0, done);
        // 0.1 s of return is left (0.12 with margin). Reaching alpha 1 reports the single run.
        PlayerLoop.Run(0.12f);
        Assert.Equal(1f, Alpha(anim));
        Assert.Equal(1, done);

        // Flipped twice, the wait is what the tween still needs: 0.4 s back, 0.2 s forth, then 0.8 s on.
        anim.DOERestartOrFlip();
        PlayerLoop.Run(0.4f);
        anim.DOERestartOrFlip();
        PlayerLoop.Run(0.2f);
        anim.DOERestartOrFlip();
        PlayerLoop.Run(0.4f);
        // Net position is 0.4 - 0.2 + 0.4 = 0.6 s into the 1 s fade, so alpha is about 0.4. done
        // is still 1 because the flips kept one run going.
        Assert.InRange(Alpha(anim), 0.35f, 0.45f);
        Assert.Equal(1, done);
        // The remaining 0.4 s (0.42 with margin) ends the run at alpha 0 and reports it.
        PlayerLoop.Run(0.42f);
        Assert.Equal(0f, Alpha(anim));
        Assert.Equal(2, done);
    }

    [Fact]
    public void StarLoopReplaysTheAnimationThatManyTimesOrUntilFinishLoop()
    {
        Helpers.NewScene();
        var root = Root("anim");
        var anim = FadeAnim(root, 0.2f);
        root.SetActive(true);

        anim.DOEStarLoop(2);
        // At 0.5 s, alpha is still mid-fade, so the looped rounds of this 0.2 s fade outlast 0.5
        // s. By 0.9 s they have ended at alpha 0.
        PlayerLoop.Run(0.5f);
        Assert.InRange(Alpha(anim), 0.35f, 0.65f);
        PlayerLoop.Run(0.4f);
        Assert.Equal(0f, Alpha(anim));

        anim.DOEStarLoop(-1); // endless until DOEFinishLoop, which lets the current round end
        PlayerLoop.Run(0.5f);
        anim.DOEFinishLoop();
        // 0.4 s covers the round that was under way when DOEFinishLoop was called, and no new
        // round begins.
        PlayerLoop.Run(0.4f);
        Assert.Equal(0f, Alpha(anim));
    }

    [Fact]
    public void ByIdAndAllCommandsHandTheManagerOnAndSleepAndPlayByIdWaits()
    {
        Helpers.NewScene();
        var root = Root("anim");
        var fade = FadeAnim(root, 0.2f, "fade");
        var grow = root.AddComponent<DOEAnimation>();
        grow.animationType = DOTweenAnimationType.Scale;
        grow.endValueV3 = new Vector3(2, 2, 2);
        grow.duration = 0.2f;
        grow.id = "grow";
        grow.autoPlay = false;
        grow.autoKill = false;
        grow.isValid = true;
        root.SetActive(true);
        int done = 0;
        var manager = Manager(() => done++);

        fade.Source = manager;
        // A ById command passes the caller's Source on to the animation with that id and clears it
        // on the caller. The manager therefore counts only the grow run.
        fade.DOERestartById("grow");
        Assert.Equal(1, manager.CountOfPlayingDOE);
        Assert.Null(fade.Source);
        PlayerLoop.Run(0.25f);
        // Scale reaches its end value 2, while the fade, never started, stays at alpha 1.
        Assert.Equal(2f, root.transform.localScale.x);
        Assert.Equal(1f, Alpha(fade));
        Assert.Equal(1, done);

        fade.Source = manager;
        // RestartAll starts both animations on the object. The manager counts two runs and calls
        // OnComplete once, after both have ended.
        fade.DOERestartAll();
        Assert.Equal(2, manager.CountOfPlayingDOE);
        PlayerLoop.Run(0.25f);
        Assert.Equal(0f, Alpha(fade));
        Assert.Equal(2, done);
        fade.DOERewindAll();
        // RewindAll puts both animations back at their start: alpha 1 and scale 1.
        Assert.Equal(1f, Alpha(fade));
        Assert.Equal(1f, root.transform.localScale.x);

        // The argument is an id and a delay in seconds, separated by ';'. At 0.06 s the 0.1 s
        // delay has not passed, so the fade has not begun.
        grow.DOESleepAndPlayById("fade;0.1");
        PlayerLoop.Run(0.06f);
        Assert.Equal(1f, Alpha(fade));
        PlayerLoop.Run(0.3f);
        Assert.Equal(0f, Alpha(fade));
        // No Source was handed on this time, so the manager's counter stays at 2.
        Assert.Equal(2, done);

        fade.endValueFloat = 0.5f;
        // DOECommit applies the changed end value, and Complete then jumps to it.
        fade.DOECommit();
        fade.DOEComplete();
        Assert.Equal(0.5f, Alpha(fade));
    }

    [Fact]
    public void ManagersNestAndCompleteOnceAfterTheChildrenRestart()
    {
        Helpers.NewScene();
        var root = Root("menu");
        var a = FadeAnim(Child(root, "a"), 0.2f);
        FadeAnim(Child(root, "b"), 0.4f);
        var hierarchy = root.AddComponent<DOEHierarchyManager>();
        root.SetActive(true);
        int outerDone = 0, executorDone = 0, hierarchyDone = 0;
        var outer = Manager(() => outerDone++);
        // A chain of reporting: the hierarchy manager reports to the executor, and the executor
        // reports to the outer manager.
        var executor = new DOEExecutor { Source = outer, OnComplete = () => executorDone++ };
        hierarchy.OnComplete = () => hierarchyDone++;

        hierarchy.Source = executor;
        hierarchy.DOERestart();
        PlayerLoop.Run(0.1f);
        // The second restart comes at 0.1 s, before either child has ended. It adds no runs
        // upward: the hierarchy counts its two children, while the executor and the outer manager
        // each still count one.
        hierarchy.DOERestart();
        Assert.Equal(2, hierarchy.CountOfPlayingDOE);
        Assert.Equal(1, executor.CountOfPlayingDOE);
        Assert.Equal(1, outer.CountOfPlayingDOE);
        // 0.3 s after the restart, the 0.2 s child has ended and the 0.4 s child still runs.
        PlayerLoop.Run(0.3f);
        Assert.Equal(1, hierarchy.CountOfPlayingDOE);
        PlayerLoop.Run(0.15f);
        // Each level completes exactly once, even though the children were restarted mid-run.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { hierarchyDone, executorDone, outerDone });
        Assert.Equal(0, outer.CountOfPlayingDOE);

        // A subclass hands its animations to execut as an Action: they run and are counted.
        var actions = new ActionExecutor { OnComplete = () => executorDone++ };
        actions.Run(a.DOERestart);
        // The action's animation is counted as one run on this executor, and its completion bumps
        // the same executorDone counter.
        Assert.Equal(1, actions.CountOfPlayingDOE);
        PlayerLoop.Run(0.25f);
        Assert.Equal(0f, Alpha(a));
        Assert.Equal(2, executorDone);
    }

    class ActionExecutor : DOEExecutor
    {
        public void Run(Action animations) { execut(animations); }
    }

    [Fact]
    public void FadeComponentFadesEverySpriteAndTextAsOneExecutable()
    {
        Helpers.NewScene();
        var root = Root("panel");
        var targets = new Component[]
        {
            Child(root, "icon").AddComponent<tk2dSprite>(),
            Child(root, "frame").AddComponent<tk2dSlicedSprite>(),
            Child(root, "label").AddComponent<tk2dTextMesh>()
        };
        Func<float[]> alphas = () => targets.Select(t => t is tk2dTextMesh ? ((tk2dTextMesh)t).color.a : Alpha(t)).ToArray();
        // The root is still inactive, so these named fields are set before DOEFade wakes.
        var fade = root.AddComponent<DOEFade>().Set("id", "fade").Set("endValue", 0f).Set("duration", 0.4f);
        root.SetActive(true);
        // On waking, every sprite and text under the root is already at the end value 0.
        Assert.Equal(new[] { 0f, 0f, 0f }, alphas());
        fade.DOESet(1f);
        Assert.Equal(new[] { 1f, 1f, 1f }, alphas());

        int done = 0;
        var manager = Manager(() => done++);
        fade.Source = manager;
        fade.DOERestart();
        Assert.Equal(1, manager.CountOfPlayingDOE);
        // The manager sees one run, while the fade counts one tween per target: three.
        Assert.Equal(3, fade.CountOfPlayingDOE);
        PlayerLoop.Run(0.2f);
        Assert.All(alphas(), a => Assert.InRange(a, 0.01f, 0.99f));
        PlayerLoop.Run(0.25f);
        Assert.Equal(new[] { 0f, 0f, 0f }, alphas());
        Assert.Equal(1, done);

        // The new Duration applies to the next run, so the backwards fade over 0.2 s is done
        // within 0.25 s.
        fade.Duration = 0.2f;
        fade.DOEPlayBackwards();
        PlayerLoop.Run(0.25f);
        Assert.Equal(new[] { 1f, 1f, 1f }, alphas());
        Assert.Equal(2, done);
    }

    [Fact]
    public void OpeningClosingHidesAfterTheLastCloseAnimationAndCompleteJumpsToTheEnd()
    {
        Helpers.NewScene();
        var root = Root("window");
        var a = FadeAnim(Child(root, "a"), 0.2f);
        var b = FadeAnim(Child(root, "b"), 0.5f);
        var window = root.AddComponent<DOEOpeningClosing>();
        window.OnOpen = new UnityEvent();
        window.OnClose = new UnityEvent();
        window.HasOnClose = true;
        // Invoking OnClose calls DOERestart on both animations through these persistent listeners.
        window.OnClose.AddPersistentListener(a, "DOERestart");
        window.OnClose.AddPersistentListener(b, "DOERestart");
        int done = 0;
        window.OnComplete = () => done++;

        window.Open();
        // Open shows the root at once.
        Assert.True(root.activeSelf);
        window.Close();
        // After 0.3 s the 0.5 s close animation still plays, so the window is still shown.
        PlayerLoop.Run(0.3f);
        Assert.True(root.activeSelf);
        // The last close animation ends by 0.52 s. Only then is the root hidden and OnComplete
        // fired once.
        PlayerLoop.Run(0.22f);
        Assert.False(root.activeSelf);
        Assert.Equal(1, done);

        window.HasOnOpen = true;
        window.OnOpen.AddPersistentListener(a, "DOEPlayBackwards");
        window.Open();
        // Open now plays a backwards; Complete jumps it to its end, alpha 1.
        window.Complete();
        Assert.Equal(1f, Alpha(a));
        PlayerLoop.Run(0.25f);
        Assert.False(window.IsOpening);
        Assert.Equal(2, done);

        window.Close();
        // Complete jumps both close fades to alpha 0. After the stepped frames the root is hidden,
        // and a third completion is counted.
        window.Complete();
        Assert.Equal(0f, Alpha(a));
        Assert.Equal(0f, Alpha(b));
        PlayerLoop.Run(0.55f);
        Assert.False(root.activeSelf);
        Assert.Equal(3, done);
    }

    [Fact]
    public void ParticleSystemPoolsCopiesAndRunsTheirStoredTweens()
    {
        Helpers.NewScene();
        var root = Root("sparks");
        var prefab = Child(root, "spark").AddComponent<tk2dSprite>();
        // When the root wakes, CountOfParticles copies of each prefab are made under it. The
        // prefab itself is left out when the copies are gathered.
        var type = new DOEParticleSystem.DOEParticle { CountOfParticles = 3 };
        type.Prefabs.Add(prefab);
        // Each DOEData holds a creator type, then the duration, the ease as a float, and the
        // values: scale to (2,2,2) in 0.3 s, and fade to 0 in 0.5 s.
        type.serializableData = new[]
        {
            Data(DOETweenCreatorTypes.Scale, 0.3f, (float)Ease.Linear, 2, 2, 2),
            Data(DOETweenCreatorTypes.Fade, 0.5f, (float)Ease.Linear, 0)
        };
        var particles = root.AddComponent<DOEParticleSystem>();
        particles.types.Add(type);
        root.SetActive(true);
        var copies = root.GetComponentsInChildren<tk2dSprite>().Where(s => s != prefab).ToArray();
        Assert.Equal(3, copies.Length);

        int done = 0;
        particles.Source = Manager(() => done++);
        particles.DOERestart();
        // At 0.4 s the scale tween is done, and the fade is 0.4 of the way through its 0.5 s, near
        // alpha 0.2. Completion waits for the longer tween, at 0.5 s.
        PlayerLoop.Run(0.4f);
        Assert.All(copies, c => Assert.Equal(2f, c.transform.localScale.x));
        Assert.All(copies, c => Assert.InRange(c.color.a, 0.1f, 0.3f));
        Assert.Equal(0, done);
        PlayerLoop.Run(0.15f);
        Assert.Equal(1, done);
        Assert.All(copies, c => Assert.Equal(0f, c.color.a));

        particles.DOERewind();
        Assert.All(copies, c => Assert.Equal(new[] { 1f, 1f }, new[] { c.transform.localScale.x, c.color.a }));
        particles.DOEComplate();
        Assert.All(copies, c => Assert.Equal(new[] { 2f, 0f }, new[] { c.transform.localScale.x, c.color.a }));
        // Complete and rewind act only on the copies; the prefab keeps alpha 1.
        Assert.Equal(1f, prefab.color.a);

        particles.DOERewind();
        particles.DOEPlay();
        PlayerLoop.Run(0.55f);
        Assert.Equal(2, done);
        Assert.All(copies, c => Assert.Equal(0f, c.color.a));
    }

    [Fact]
    public void EveryCreatorReadsBackWhatTheWriterWroteAndTweensItsObject()
    {
        Helpers.NewScene();
        Func<tk2dSprite, float> x = s => s.transform.position.x, localX = s => s.transform.localPosition.x,
            rotZ = s => s.transform.eulerAngles.z, localRotZ = s => s.transform.localEulerAngles.z,
            scaleX = s => s.transform.localScale.x, alpha = s => s.color.a;
        // Case i is loaded as creator type i. Its own values are appended after the shared head,
        // and the probe reads what that tween drives.
        var cases = new (float[] own, Func<tk2dSprite, float> probe, float expected)[]
        {
            (new float[] { 3, 1, 0, 3, 1, 0 }, x, 3),
            (new float[] { 4, 1, 0, 4, 1, 0 }, localX, 4),
            (new float[] { 0, 0, 90, 0, 0, 90 }, rotZ, 90),
            (new float[] { 0, 0, 45, 0, 0, 45 }, localRotZ, 45),
            (new float[] { 2, 2, 1, 2, 2, 1 }, scaleX, 2),
            (new float[] { 0.25f, 0.25f }, alpha, 0.25f),
            (new float[] { 0.5f }, alpha, 0.5f),
            (new float[] { 3, 3, 1 }, scaleX, 3)
        };
        // There is one case per maker, in type order, so a new maker needs a new case here.
        Assert.Equal(DOETweenCreators.Makers.Length, cases.Length);
        // Duration, a custom ease, then a curve of two keys: count, then time, value, in and out tangent per key.
        var head = new float[] { 0.2f, (float)Ease.INTERNAL_Custom, 2, 0, 0, 1, 1, 1, 1, 1, 1 };
        for (int i = 0; i < cases.Length; i++)
        {
            var data = head.Concat(cases[i].own).ToArray();
            var list = new DOEListOfTweenCreators { serializableData = new[] { Data((DOETweenCreatorTypes)i, data) } };
            list.LoadTweenCreators();
            DOETweenCreator creator = list.creators[0];
            Assert.Equal((DOETweenCreatorTypes)i, creator.Type);
            var writer = new DOEDataWriter();
            creator.Translate(writer);
            // Round trip: Translate writes back exactly the floats that were loaded.
            Assert.Equal(data, writer.ToArray());

            var sprite = new GameObject("object" + i).AddComponent<tk2dSprite>();
            creator.CreateTween(sprite);
            PlayerLoop.Run(0.25f);
            // 0.25 s is past the 0.2 s duration, so the probed value must equal the end value to
            // three places, whatever the curve.
            Assert.Equal(cases[i].expected, cases[i].probe(sprite), 3);
        }
    }

    [Fact]
    public void TransferMaterialScrollsTheOffsetBackAndForthUntilDisabled()
    {
        Helpers.NewScene();
        var root = Root("belt");
        var render = root.AddComponent<MeshRenderer>();
        render.material = new Material();
        root.AddComponent<DOETransferMaterial>()
            .Set("offset", new Vector2(1, 0))
            .Set("duration", 1f)
            .Set("easeType", Ease.INTERNAL_Custom)
            .Set("easeCurve", new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0)));
        root.SetActive(true);

        PlayerLoop.Run(0.25f);
        // The flat-ended curve gives 3t^2 - 2t^3: 0.156 at a quarter, where a linear ease would give 0.25.
        Assert.InRange(render.material.mainTextureOffset.x, 0.13f, 0.18f);
        // At 1.25 s the offset is about 0.84, not past 1. That is the eased value at 0.75 on the
        // way back: 3(0.75)^2 - 2(0.75)^3 = 0.844.
        PlayerLoop.Run(1f);
        Assert.InRange(render.material.mainTextureOffset.x, 0.8f, 0.88f);
        // Disabling the object stops the scrolling, so further frames leave the offset where it
        // was.
        root.SetActive(false);
        float stopped = render.material.mainTextureOffset.x;
        PlayerLoop.Run(0.3f);
        Assert.Equal(stopped, render.material.mainTextureOffset.x);
    }

    [Fact]
    public void LineFollowsItsTransformsAndScrollsItsTextureWithinLimits()
    {
        Helpers.NewScene();
        var root = Root("rope");
        var spline = root.AddComponent<RageSpline>();
        var render = root.AddComponent<MeshRenderer>();
        render.material = new Material();
        var points = new[] { new Vector3(0, 0, 0), new Vector3(3, 4, 0), new Vector3(3, 0, 0) }.Select((p, i) =>
        {
            var t = Child(root, "point" + i).transform;
            t.position = p;
            return t;
        }).ToArray();
        // Points are (0,0), (3,4), (3,0) with closedLoop on, giving sides of 5, 4 and 3.
        var line = root.AddComponent<LineRendererController>()
            .Set("myRageSpline", spline).Set("myRenderer", render).Set("closedLoop", true).Set("transformsList", points);
        root.SetActive(true);

        PlayerLoop.Step();
        // Closed-loop length: 5 + 4 + 3 = 12.
        Assert.Equal(12f, (float)line.Get("totalLineLength"), 3);
        Assert.Equal(3, spline.Points.Count);
        // A moved transform is copied into the spline on the next frame.
        points[1].position = new Vector3(5, 4, 0);
        PlayerLoop.Step();
        Assert.Equal(5f, spline.Points[1].x);

        // A step of 0.5 lands at 0.1, while -0.03 is applied whole; the test expects large steps
        // to be limited. An offset of 100.5 plus 0.05 comes back as 0.55, within one unit.
        line.OffsetTexture(0.5f);
        Assert.Equal(0.1f, render.material.mainTextureOffset.x, 4);
        line.OffsetTexture(-0.03f);
        Assert.Equal(0.07f, render.material.mainTextureOffset.x, 4);
        render.material.mainTextureOffset = new Vector2(100.5f, 0);
        line.OffsetTexture(0.05f);
        Assert.Equal(0.55f, render.material.mainTextureOffset.x, 4);
    }

    [Fact]
    public void SwitcherFadesLoadsTheSceneWithAFullBarAndFadesBack()
    {
        Helpers.NewScene();
        // The CameraConfig values are set before the switcher wakes, which sizes the fade sprite
        // to 550 wide.
        CameraConfig.ScreenWidth = 1080;
        CameraConfig.ScreenHeight = 720;
        CameraConfig.CameraZoomFactor = 2;
        CameraConfig.PixelsPerMeter = 100;
        var root = Root("switcher");
        var fade = Child(root, "fade").AddComponent<tk2dSlicedSprite>();
        var bar = Child(root, "bar").AddComponent<tk2dSlicedSprite>();
        var box = root.AddComponent<BoxCollider>();
        var switcher = root.AddComponent<SceneSwitcher>()
            .Set("fadeSceneSlicedSprite", fade)
            .Set("fadeVinetteSceneSlicedSprite", Child(root, "vinette").AddComponent<tk2dSlicedSprite>())
            .Set("spaceship", Child(root, "ship").AddComponent<tk2dSprite>())
            .Set("progressBar", bar)
            .Set("fadeBoxCollider", box);
        root.SetActive(true);
        Assert.Equal(550f, fade.dimensions.x);

        SceneSwitcher.TurnOffCrossFadeElement();
        // Turning the cross-fade off hides the fade sprite and disables its collider. Turning it
        // on re-enables the collider, and the fade is at alpha 1 within 0.1 s.
        Assert.False(fade.gameObject.activeSelf);
        Assert.False(box.enabled);
        SceneSwitcher.TurnOnCrossFadeElement();
        Assert.True(box.enabled);
        PlayerLoop.Run(0.1f);
        Assert.Equal(1f, fade.color.a);

        SceneSwitcher.SwitchToScene(SceneSwitcher.Scene.MenuNew, switcher);
        Assert.True(SceneSwitcher.CrossFadeActive);
        // 1 s of frames covers the fade and the load. The load's AsyncOperation finishes on its
        // third frame and then makes MenuNew the active scene name. The bar ends at full width,
        // 540.
        PlayerLoop.Run(1f);
        Assert.Equal("MenuNew", SceneManager.GetActiveScene().name);
        Assert.Equal(540f, bar.dimensions.x);

        SceneSwitcher.StartFadeInAnimation();
        // The fade-in is still active at 0.2 s and over by 0.4 s. At that point the fade sprite is
        // hidden and its collider disabled.
        PlayerLoop.Run(0.2f);
        Assert.True(SceneSwitcher.CrossFadeActive);
        PlayerLoop.Run(0.2f);
        Assert.Equal(0f, fade.color.a);
        Assert.False(fade.gameObject.activeSelf);
        Assert.False(box.enabled);
        Assert.False(SceneSwitcher.CrossFadeActive);
    }
}
