// Stands in for DOTween (DG.Tweening): tweens that take a value from its start to an end over their
// duration with an ease or a custom curve, with loops, delay, the play controls the game calls and
// callbacks. A hidden "[DOTween]" GameObject advances every tween by Time.deltaTime in its Update.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>The eases the game names, with DOTween's numbers (DOE data stores an ease as its number).</summary>
    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        OutQuad = 6,
        OutCubic = 9,
        INTERNAL_Custom = 37
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast
    }

    public enum ScrambleMode
    {
        None
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTweenComponent runner;

        /// <summary>Makes the hidden updater; a scene reset drops it, so the next call makes a new one and forgets the old tweens.</summary>
        public static void Init()
        {
            if (!runner)
            {
                tweens.Clear();
                // The updater is not marked DontDestroyOnLoad here, unlike DOTween's own [DOTween]
                // object, which outlives scene loads. Here the tweens stop advancing once the
                // scene goes.
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Update(deltaTime);
            }
        }

        /// <summary>Registers a new tween; like DOTween it plays at once unless paused.</summary>
        internal static TweenerCore<T> To<T>(DOGetter<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            Init();
            var tween = new TweenerCore<T>(getter, setter, endValue, lerp) { duration = duration };
            tweens.Add(tween);
            tween.play();
            return tween;
        }
    }

    public abstract class Tween
    {
        public bool isBackwards;

        internal float duration, delay, delayLeft, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool autoKill = true, isPlaying, isComplete, isKilled, hasStarted, playPending;
        internal TweenCallback onStart, onPlay, onUpdate, onStepComplete, onComplete, onKill;

        /// <summary>Sets the target to the eased progress of one loop.</summary>
        protected abstract void Apply(float easedProgress);

        float fullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>Moves to a time within all loops and updates the target.</summary>
        internal void Goto(float time)
        {
            elapsed = Math.Max(0, Math.Min(time, fullDuration));
            if (elapsed < fullDuration)
            {
                isComplete = false;
            }
            int loop = duration > 0 ? (int)(elapsed / duration) : 0;
            float t = duration > 0 ? (elapsed - loop * duration) / duration : 1;
            if (loops > 0 && loop >= loops)
            {
                loop = loops - 1;
                t = 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            Apply(evaluate(t));
        }

        float evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutCubic:
                    return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.INTERNAL_Custom:
                    return curve.Evaluate(t);
                default:
                    // Unset and OutQuad: DOTween's default ease.
                    return 1 - (1 - t) * (1 - t);
            }
        }

        internal void Update(float deltaTime)
        {
            if (!isPlaying || isKilled)
            {
                return;
            }
            if (delayLeft > 0)
            {
                delayLeft -= deltaTime;
                if (delayLeft > 0)
                {
                    return;
                }
                deltaTime = -delayLeft;
                delayLeft = 0;
            }
            if (playPending)
            {
                playPending = false;
                if (!hasStarted)
                {
                    hasStarted = true;
                    invoke(onStart);
                }
                invoke(onPlay);
            }
            int loopBefore = duration > 0 ? (int)(elapsed / duration) : 0;
            Goto(elapsed + (isBackwards ? -deltaTime : deltaTime));
            invoke(onUpdate);
            if (duration > 0 && (int)(elapsed / duration) != loopBefore && elapsed < fullDuration)
            {
                invoke(onStepComplete);
            }
            if (!isBackwards && elapsed >= fullDuration)
            {
                isPlaying = false;
                invoke(onStepComplete);
                finish();
            }
            else if (isBackwards && elapsed <= 0)
            {
                isPlaying = false;
            }
        }

        void finish()
        {
            if (isComplete)
            {
                return;
            }
            isComplete = true;
            invoke(onComplete);
            if (autoKill)
            {
                kill();
            }
        }

        internal void play()
        {
            if (isKilled || isPlaying || (isBackwards ? elapsed <= 0 : elapsed >= fullDuration))
            {
                return;
            }
            isPlaying = true;
            playPending = true;
        }

        internal void rewind(bool includeDelay)
        {
            if (isKilled)
            {
                return;
            }
            isPlaying = false;
            hasStarted = false;
            if (includeDelay)
            {
                delayLeft = delay;
            }
            Goto(0);
        }

        internal void complete()
        {
            if (isKilled || loops < 0)
            {
                return;
            }
            isPlaying = false;
            Goto(fullDuration);
            finish();
        }

        internal void kill()
        {
            if (isKilled)
            {
                return;
            }
            isKilled = true;
            isPlaying = false;
            DOTween.tweens.Remove(this);
            invoke(onKill);
        }

        static void invoke(TweenCallback callback)
        {
            if (callback != null)
            {
                callback();
            }
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>DOTween's From: the target jumps to the end value and tweens back to where it was.</summary>
        internal abstract void From();
    }

    /// <summary>A tween of one value of type T, read by a getter and written by a setter.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        T startValue, endValue;

        internal TweenerCore(DOGetter<T> getter, Action<T> setter, T endValue, Func<T, T, float, T> lerp)
        {
            this.setter = setter;
            this.lerp = lerp;
            this.endValue = endValue;
            // The start value is read when the tween is made. DOTween reads it when the tween
            // starts, after its delay, so a target moved during the delay starts from its old
            // place here.
            startValue = getter();
        }

        internal override void From()
        {
            T value = startValue;
            startValue = endValue;
            endValue = value;
            Goto(elapsed);
        }

        protected override void Apply(float easedProgress)
        {
            setter(lerp(startValue, endValue, easedProgress));
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.play();
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static void TogglePause(this Tween t)
        {
            if (t.isPlaying)
            {
                t.Pause();
            }
            else
            {
                t.play();
            }
        }

        /// <summary>Back to the start, paused.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            t.rewind(includeDelay);
        }

        /// <summary>From the start, forwards.</summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (changeDelayTo >= 0)
            {
                t.delay = changeDelayTo;
            }
            t.rewind(includeDelay);
            t.isBackwards = false;
            t.play();
        }

        /// <summary>To the end (no effect with infinite loops), raising OnComplete.</summary>
        public static void Complete(this Tween t)
        {
            t.complete();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete)
            {
                t.complete();
            }
            t.kill();
        }

        /// <summary>Reverses the direction; a playing tween goes on the other way.</summary>
        public static void Flip(this Tween t)
        {
            t.isBackwards = !t.isBackwards;
        }

        public static void PlayBackwards(this Tween t)
        {
            t.isBackwards = true;
            t.play();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.ease = Ease.INTERNAL_Custom;
            t.curve = animCurve;
            return t;
        }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; in DOTween it rounds every value to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration, lerpVector3);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration, lerpVector3);
        }

        /// <summary>
        /// Euler angles are lerped one by one here, and DOLocalRotate below does the same.
        /// DOTween's RotateMode.Fast takes the shortest way instead: from z 350 to 10 this turns
        /// 340 degrees back through 180, where DOTween turns 20 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, lerpVector3);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, lerpVector3);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration, lerpVector3);
        }

        public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
        {
            return DOTween.To(() => target.mainTextureOffset, v => target.mainTextureOffset = v, endValue, duration,
                (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t));
        }

        internal static Vector3 lerpVector3(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    /// <summary>DOTween's 2D Toolkit module: colour and alpha of sprites and text meshes.</summary>
    public static class ShortcutExtensionsTk2d
    {
        public static Tweener DOColor(this tk2dBaseSprite target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, v => target.color = v, endValue, duration, lerpColor);
        }

        public static Tweener DOColor(this tk2dTextMesh target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, v => target.color = v, endValue, duration, lerpColor);
        }

        public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, v => target.color = withAlpha(target.color, v), endValue, duration, lerpFloat);
        }

        public static Tweener DOFade(this tk2dTextMesh target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, v => target.color = withAlpha(target.color, v), endValue, duration, lerpFloat);
        }

        static float lerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        static Color lerpColor(Color a, Color b, float t)
        {
            return new Color(lerpFloat(a.r, b.r, t), lerpFloat(a.g, b.g, t), lerpFloat(a.b, b.b, t), lerpFloat(a.a, b.a, t));
        }

        static Color withAlpha(Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    /// <summary>The hidden updater of all tweens.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
