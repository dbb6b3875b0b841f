using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static void Init() { throw new System.NotImplementedException(); }
    }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : DG.Tweening.Core.ABSAnimationComponent
    {
        public void CreateTween() { throw new System.NotImplementedException(); }
        public float duration;
        public string id;
        public float delay;
        public DG.Tweening.Ease easeType;
        public UnityEngine.AnimationCurve easeCurve;
        public DG.Tweening.LoopType loopType;
        public int loops;
        public bool isRelative;
        public bool isFrom;
        public bool autoKill;
        public bool isActive;
        public bool isValid;
        public DG.Tweening.Core.DOTweenAnimationType animationType;
        public bool autoPlay;
        public float endValueFloat;
        public UnityEngine.Vector3 endValueV3;
        public UnityEngine.Color endValueColor;
        public UnityEngine.Rect endValueRect;
        public bool optionalBool0;
        public int optionalInt0;
        public string endValueString;
        public float optionalFloat0;
        public string optionalString;
        public DG.Tweening.RotateMode optionalRotationMode;
        public DG.Tweening.ScrambleMode optionalScrambleMode;
        public bool isIndependentUpdate;
        public override void DOPause() { throw new System.NotImplementedException(); }
        public override void DOPlay() { throw new System.NotImplementedException(); }
        public void DOPlayById(string id) { throw new System.NotImplementedException(); }
        public void DOPlayNext() { throw new System.NotImplementedException(); }
        public UnityEngine.Component target;
        public override void DOComplete() { throw new System.NotImplementedException(); }
    }
}

namespace DG.Tweening
{
    public enum Ease
    {
        Linear, INTERNAL_Custom, OutCubic
    }
}

namespace DG.Tweening
{
    public enum LoopType
    {
        Yoyo
    }
}

namespace DG.Tweening
{
    public enum RotateMode
    {
        None
    }
}

namespace DG.Tweening
{
    public enum ScrambleMode
    {
        None
    }
}

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static DG.Tweening.Tweener DOMove(this UnityEngine.Transform target, UnityEngine.Vector3 endValue, float duration, bool snapping = false) { throw new System.NotImplementedException(); }
        public static DG.Tweening.Tweener DOLocalMove(this UnityEngine.Transform target, UnityEngine.Vector3 endValue, float duration, bool snapping = false) { throw new System.NotImplementedException(); }
        public static DG.Tweening.Tweener DOOffset(this UnityEngine.Material target, UnityEngine.Vector2 endValue, float duration) { throw new System.NotImplementedException(); }
    }
}

namespace DG.Tweening
{
    public static class ShortcutExtensionsTk2d
    {
        public static DG.Tweening.Tweener DOColor(this tk2dBaseSprite target, UnityEngine.Color endValue, float duration) { throw new System.NotImplementedException(); }
        public static DG.Tweening.Tweener DOColor(this tk2dTextMesh target, UnityEngine.Color endValue, float duration) { throw new System.NotImplementedException(); }
    }
}

namespace DG.Tweening
{
    public abstract class Tween
    {
        public bool isBackwards;
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
}

namespace DG.Tweening
{
    public abstract class Tweener : DG.Tweening.Tween
    {
    }
}

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : DG.Tweening.Tween { throw new System.NotImplementedException(); }
        public static void Restart(this DG.Tweening.Tween t, bool includeDelay = true, float changeDelayTo = -1) { throw new System.NotImplementedException(); }
        public static void Rewind(this DG.Tweening.Tween t, bool includeDelay = true) { throw new System.NotImplementedException(); }
        public static void Complete(this DG.Tweening.Tween t) { throw new System.NotImplementedException(); }
        public static void Kill(this DG.Tweening.Tween t, bool complete = false) { throw new System.NotImplementedException(); }
        public static void PlayBackwards(this DG.Tweening.Tween t) { throw new System.NotImplementedException(); }
        public static T Pause<T>(this T t) where T : DG.Tweening.Tween { throw new System.NotImplementedException(); }
        public static void TogglePause(this DG.Tweening.Tween t) { throw new System.NotImplementedException(); }
        public static void Flip(this DG.Tweening.Tween t) { throw new System.NotImplementedException(); }
    }
}

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, DG.Tweening.Ease ease) where T : DG.Tweening.Tween { throw new System.NotImplementedException(); }
        public static T OnComplete<T>(this T t, DG.Tweening.TweenCallback action) where T : DG.Tweening.Tween { throw new System.NotImplementedException(); }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : DG.Tweening.Tween { throw new System.NotImplementedException(); }
        public static T SetEase<T>(this T t, UnityEngine.AnimationCurve animCurve) where T : DG.Tweening.Tween { throw new System.NotImplementedException(); }
        public static T SetLoops<T>(this T t, int loops, DG.Tweening.LoopType loopType) where T : DG.Tweening.Tween { throw new System.NotImplementedException(); }
    }
}

