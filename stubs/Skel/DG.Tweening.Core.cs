using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public abstract class ABSAnimationComponent : UnityEngine.MonoBehaviour
    {
        public abstract void DOPlay();
        public abstract void DOPause();
        public abstract void DOComplete();
        public bool hasOnStart;
        public UnityEngine.Events.UnityEvent onStart;
        public bool hasOnPlay;
        public UnityEngine.Events.UnityEvent onPlay;
        public DG.Tweening.Tween tween;
        public bool hasOnComplete;
        public bool hasOnStepComplete;
        public bool hasOnUpdate;
        public UnityEngine.Events.UnityEvent onComplete;
        public UnityEngine.Events.UnityEvent onStepComplete;
        public UnityEngine.Events.UnityEvent onUpdate;
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType
    {
        Fade
    }
}

