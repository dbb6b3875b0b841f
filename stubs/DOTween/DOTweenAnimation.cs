// Stands in for DOTween Pro's DOTweenAnimation component (DG.Tweening, DG.Tweening.Core): the inspector
// fields, CreateTween building the tween they describe, the DOPlay/DOPause/... commands and the
// UnityEvents raised when the tween starts, plays, updates, finishes a loop or completes.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType
    {
        None,
        Move,
        LocalMove,
        Rotate,
        LocalRotate,
        Scale,
        Color,
        Fade
    }

    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        public bool hasOnStart;
        public bool hasOnPlay;
        public bool hasOnUpdate;
        public bool hasOnStepComplete;
        public bool hasOnComplete;
        public UnityEvent onStart = new UnityEvent();
        public UnityEvent onPlay = new UnityEvent();
        public UnityEvent onUpdate = new UnityEvent();
        public UnityEvent onStepComplete = new UnityEvent();
        public UnityEvent onComplete = new UnityEvent();

        /// <summary>The tween built by CreateTween; null again once it is killed.</summary>
        public Tween tween;

        public abstract void DOPlay();
        public abstract void DOPause();
        public abstract void DOComplete();
    }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public float delay;
        public float duration = 1;
        public Ease easeType = Ease.OutQuad;
        public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        public LoopType loopType;
        public int loops = 1;
        public string id = "";
        public bool isRelative;
        public bool isFrom;
        public bool isIndependentUpdate;
        public bool autoKill = true;
        /// <summary>
        /// Neither isActive nor isValid is read here, and no Awake or Start calls CreateTween, so
        /// the tween exists only once something calls it. DOTween Pro's component builds its own
        /// tween when it is active and valid.
        /// </summary>
        public bool isActive = true;
        /// <summary>Set by the editor once the target suits the animation type.</summary>
        public bool isValid;
        public bool autoPlay = true;
        public DOTweenAnimationType animationType;
        /// <summary>The animated component; this GameObject's when not set.</summary>
        public Component target;
        public float endValueFloat;
        public Vector3 endValueV3;
        public Color endValueColor = new Color(1, 1, 1, 1);
        public Rect endValueRect;
        public string endValueString = "";
        public bool optionalBool0;
        public int optionalInt0;
        public float optionalFloat0;
        public string optionalString;
        public RotateMode optionalRotationMode;
        public ScrambleMode optionalScrambleMode;

        /// <summary>Builds the tween from the fields; it plays at once when autoPlay is set.</summary>
        public void CreateTween()
        {
            Component t = target != null ? target : transform;
            tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
            Tweener created;
            switch (animationType)
            {
                case DOTweenAnimationType.Move:
                    created = t.transform.DOMove(endValueV3, duration);
                    break;
                case DOTweenAnimationType.LocalMove:
                    created = t.transform.DOLocalMove(endValueV3, duration);
                    break;
                case DOTweenAnimationType.Rotate:
                    created = t.transform.DORotate(endValueV3, duration);
                    break;
                case DOTweenAnimationType.LocalRotate:
                    created = t.transform.DOLocalRotate(endValueV3, duration);
                    break;
                case DOTweenAnimationType.Scale:
                    created = t.transform.DOScale(endValueV3, duration);
                    break;
                case DOTweenAnimationType.Color:
                    created = text != null ? text.DOColor(endValueColor, duration) : t.GetComponent<tk2dBaseSprite>().DOColor(endValueColor, duration);
                    break;
                case DOTweenAnimationType.Fade:
                    created = text != null ? text.DOFade(endValueFloat, duration) : t.GetComponent<tk2dBaseSprite>().DOFade(endValueFloat, duration);
                    break;
                default:
                    return;
            }
            tween = created;
            created.delay = created.delayLeft = delay;
            // isRelative, isIndependentUpdate and id never reach the tween here. DOTween Pro sets
            // all three on it: a relative end value, an update that ignores Time.timeScale, and
            // the tween's id.
            created.SetLoops(loops, loopType).SetAutoKill(autoKill);
            if (easeType == Ease.INTERNAL_Custom)
            {
                created.SetEase(easeCurve);
            }
            else
            {
                created.SetEase(easeType);
            }
            if (isFrom)
            {
                created.From();
            }
            if (hasOnStart && onStart != null) created.onStart = onStart.Invoke;
            if (hasOnPlay && onPlay != null) created.onPlay = onPlay.Invoke;
            if (hasOnUpdate && onUpdate != null) created.onUpdate = onUpdate.Invoke;
            if (hasOnStepComplete && onStepComplete != null) created.onStepComplete = onStepComplete.Invoke;
            if (hasOnComplete && onComplete != null) created.onComplete = onComplete.Invoke;
            created.onKill = () =>
            {
                if (tween == created)
                {
                    tween = null;
                }
            };
            if (!autoPlay)
            {
                created.Pause();
            }
        }

        /// <summary>
        /// These act only on this component's tween here. In DOTween Pro, DOPlay, DOPause and
        /// DOComplete act on every tween whose target is this GameObject.
        /// </summary>
        public override void DOPlay()
        {
            if (tween != null) tween.Play();
        }

        public override void DOPause()
        {
            if (tween != null) tween.Pause();
        }

        public override void DOComplete()
        {
            if (tween != null) tween.Complete();
        }

        /// <summary>Plays the tweens of the DOTweenAnimations on this GameObject that have this id.</summary>
        public void DOPlayById(string id)
        {
            foreach (DOTweenAnimation anim in gameObject.GetComponents<DOTweenAnimation>())
            {
                if (anim.id == id && anim.tween != null) anim.tween.Play();
            }
        }

        /// <summary>Plays the first tween on this GameObject that is neither playing nor complete.</summary>
        public void DOPlayNext()
        {
            foreach (DOTweenAnimation anim in gameObject.GetComponents<DOTweenAnimation>())
            {
                if (anim.tween != null && !anim.tween.isPlaying && !anim.tween.isComplete)
                {
                    anim.tween.Play();
                    return;
                }
            }
        }
    }
}
