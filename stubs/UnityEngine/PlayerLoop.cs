// A plain stand-in for the Unity engine (the frame loop, Time, coroutines and yield instructions).
// Not Unity: the host and the tests drive the frames through PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Engine clock; advanced by PlayerLoop.Step.</summary>
    public static class Time
    {
        internal static double now, fixedNow;
        internal static float frameDelta;
        internal static bool inFixedStep;

        /// <summary>Seconds since the start (the fixed step's time during FixedUpdate).</summary>
        public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
        /// <summary>The frame's length; during FixedUpdate and WaitForFixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return (float)fixedNow; } }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: the routine and the routines it waits on, innermost last.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame, waitFixedStep;
        internal double waitUntil;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>The frame loop, driven by the host and the tests (not Unity's API).</summary>
    public static class PlayerLoop
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int fixedSteps;
        const double Epsilon = 1e-5;

        /// <summary>One frame: time advances; Start for new components; FixedUpdate and WaitForFixedUpdate
        /// coroutines once per elapsed fixed step; Update; coroutines whose wait is over; LateUpdate.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            Time.frameCount++;
            Time.frameDelta = deltaTime;
            Time.now += deltaTime;
            RunStarts();
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + Epsilon)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                fixedSteps++;
                Time.inFixedStep = true;
                try
                {
                    Send("FixedUpdate");
                    Resume(c => c.wait is WaitForFixedUpdate && fixedSteps > c.waitFixedStep);
                }
                finally { Time.inFixedStep = false; }
            }
            Send("Update");
            SceneManager.Advance();
            Resume(Ready);
            Send("LateUpdate");
        }

        /// <summary>Steps frames of 0.02 s until that many seconds have passed.</summary>
        public static void Run(float seconds)
        {
            double end = Time.now + seconds;
            while (Time.now + Epsilon < end) Step();
        }

        /// <summary>Drops every object and coroutine without messages, time back to 0, no active scene, no
        /// opened URLs. PlayerPrefs are kept.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            GameObject.all.Clear();
            coroutines.Clear();
            fixedSteps = 0;
            Time.now = Time.fixedNow = 0;
            Time.frameDelta = 0;
            Time.frameCount = 0;
            Time.fixedDeltaTime = 0.02f;
            Time.inFixedStep = false;
            SceneManager.Reset();
            Application.OpenedURLs.Clear();
        }

        static List<MonoBehaviour> Scripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (var go in GameObject.all.ToArray())
                foreach (var c in go.components)
                {
                    var mb = c as MonoBehaviour;
                    if ((object)mb != null) scripts.Add(mb);
                }
            return scripts;
        }

        static void RunStarts()
        {
            foreach (var mb in Scripts())
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Messages.Call(mb, "Start", null, false);
                }
        }

        static void Send(string message)
        {
            foreach (var mb in Scripts())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, message, null, false);
        }

        static bool Ready(Coroutine c)
        {
            if (c.wait is WaitForFixedUpdate) return false;
            if (c.wait is WaitForSeconds) return Time.now + Epsilon >= c.waitUntil && Time.frameCount > c.waitFrame;
            var other = c.wait as Coroutine;
            if (other != null) return other.done;
            var op = c.wait as AsyncOperation;
            if (op != null) return op.isDone;
            return Time.frameCount > c.waitFrame;
        }

        static void Resume(Predicate<Coroutine> ready)
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && ready(c)) Advance(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next wait; a yielded IEnumerator runs inside it to its end first.
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch { Stop(c); throw; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) Stop(c);
                    continue;
                }
                var inner = top.Current as IEnumerator;
                if (inner != null) { c.stack.Push(inner); continue; }
                c.wait = top.Current;
                c.waitFrame = Time.frameCount;
                c.waitFixedStep = fixedSteps;
                var seconds = c.wait as WaitForSeconds;
                if (seconds != null) c.waitUntil = Time.now + seconds.seconds;
                return;
            }
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopAll(Component owner)
        {
            if (!(owner is MonoBehaviour)) return;
            foreach (var c in coroutines.ToArray()) if (ReferenceEquals(c.owner, owner)) Stop(c);
        }
    }
}
