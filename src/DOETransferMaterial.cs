/*
 * Scrolls the texture offset of this object's renderer material toward offset with a looping
 * DOTween tween, built on each enable and dropped through DOEAnimation.SetTween on disable.
 */
using UnityEngine;
using DG.Tweening;

public class DOETransferMaterial : MonoBehaviour
{
    [SerializeField]
    Vector2 offset;

    [SerializeField]
    Ease easeType;

    [SerializeField]
    float duration = 3.0f;

    [SerializeField]
    AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    [SerializeField]
    LoopType loopType = LoopType.Yoyo;
    /// <summary>
    /// A value of -1 makes DOTween loop without end; with Yoyo the offset goes back and forth.
    /// </summary>
    [SerializeField]
    int loops = -1;


    Renderer render;

    Tween tweenCache;


    Tween tween
    {
        get
        {
            return tweenCache;
        }
        set
        {
            DOEAnimation.SetTween(ref tweenCache, value);
        }
    }

    public Vector2 output;

    void OnEnable()
    {
        render = GetComponent<Renderer>();

        // Renderer.material gives this renderer its own material instance, so other objects
        // sharing the original material keep their offset.
        tween = render.material.DOOffset(offset, duration).SetLoops(loops, loopType);
        if (easeType == Ease.INTERNAL_Custom)
        {
            tween.SetEase(easeCurve);
        }
        else
        {
            tween.SetEase(easeType);
        }
    }

    void OnDisable()
    {
        tween = null;
    }
}
