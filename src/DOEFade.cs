/*
 * Fades every tk2d sprite and text mesh below this object by giving each one its own DOEAnimation
 * set up as a fade, built once on the first enable. Play, rewind and complete calls go to every
 * one of those animations, and restart calls first set Source to this so each animation reports
 * its start and stop back here. A running count of playing animations turns those reports into one
 * start and one stop for the manager above.
 */
using System.Collections.Generic;
using UnityEngine;
using RC2;
using DG.Tweening;
using DG.Tweening.Core;
using DG;

public class DOEFade : MonoBehaviour, DOEAbstractManager, IDOEExecutable
{
    [SerializeField]
    string id;

    [SerializeField]
    float endValue;

    [SerializeField]
    float duration;

    [SerializeField]
    bool isFrom;

    [SerializeField]
    [HideInInspector]
    List<DOEAnimation> tweens = new List<DOEAnimation>();

    /// <summary>
    /// Serialized so that once the fades are built and saved with the object, later enables do not
    /// add a second set of components.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    bool needInitializ = true;

    /// <summary>
    /// Manager latched from source when the count goes from 0 to 1; the matching stop goes to it
    /// even if source changes while playing.
    /// </summary>
    DOEAbstractManager manager;

    [SerializeField]
    [HideInInspector]
    tk2dBaseSprite[] allSprite;

    [SerializeField]
    [HideInInspector]
    tk2dTextMesh[] allText;

    DOEAbstractManager source;

    int countOfPlayingDOECache = 0;

    public DOEAbstractManager Source
    {
        get { return source; }
        set { source = value; }
    }


    public float Duration
    {
        get { return duration; }
        set
        {
            duration = value;
            foreach (DOEAnimation animation in tweens)
            {
                animation.duration = duration;
                animation.DOEComplete();
            }
        }
    }

    public int CountOfPlayingDOE
    {
        get
        {
            return countOfPlayingDOECache;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return countOfPlayingDOECache > 0;
        }
    }


    private void OnEnable()
    {
        if (needInitializ)
        {
            needInitializ = false;
            generatDOTweens();
        }
    }


    public void DOERestart()
    {
        foreach (DOEAnimation doer in tweens)
        {
            doer.Source = this;
            doer.DOERestart();
        }
    }

    public void DOERestartOrFlip()
    {
        foreach (DOEAnimation doer in tweens)
        {
            doer.Source = this;
            doer.DOERestartOrFlip();
        }
    }

    public void DOEPlayBackwards()
    {
        foreach (DOEAnimation doer in tweens)
        {
            doer.Source = this;
            doer.DOEPlayBackwards();
        }
    }

    public void DOERewind()
    {
        foreach (DOEAnimation doer in tweens)
        {
            doer.DOERewind();
        }
    }

    public void DOEComplete()
    {
        foreach (DOEAnimation doer in tweens)
        {
            doer.DOEComplete();
        }
    }

    /// <summary>
    /// Sets alpha directly, without tweens, keeping each color's RGB; alpha 0.5 turns (1, 0, 0, 1)
    /// into (1, 0, 0, 0.5).
    /// </summary>
    public void DOESet(float alpha)
    {
        foreach (tk2dBaseSprite sprite in allSprite)
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }

        foreach (tk2dTextMesh text in allText)
        {
            Color color = text.color;
            color.a = alpha;
            text.color = color;
        }
    }


    public void DOEStarted(IDOEExecutable executable)
    {
        // Only the first start reaches the manager; later starts only raise the count.
        if (countOfPlayingDOECache == 0 && source != null)
        {
            manager = source;
            manager.DOEStarted(this);
        }
        countOfPlayingDOECache++;
    }

    public void DOEStoped(IDOEExecutable executable)
    {
        // A stop with nothing playing is ignored and the count stays at zero.
        if (countOfPlayingDOECache <= 0)
        {
            countOfPlayingDOECache = 0;
            return;
        }

        countOfPlayingDOECache--;
        if (countOfPlayingDOECache == 0 && manager != null)
        {
            manager.DOEStoped(this);
        }
    }

    public void ManagerOfDOEExecutableChanged(IDOEExecutable executable)
    {
        // A change of manager for a child is handled as that child stopping.
        DOEStoped(executable);
    }


    void generatDOTweens()
    {
        allSprite = GetComponentsInChildren<tk2dBaseSprite>();
        foreach (tk2dBaseSprite sprite in allSprite)
        {
            // The component is added on the sprite's own GameObject, so an object with both a
            // sprite and a text mesh gets two DOEAnimation components.
            DOEAnimation tween = sprite.gameObject.AddComponent<DOEAnimation>();
            tween.target = sprite;
            tweens.Add(tween);
        }

        allText = GetComponentsInChildren<tk2dTextMesh>();
        foreach (tk2dTextMesh label in allText)
        {
            DOEAnimation tween = label.gameObject.AddComponent<DOEAnimation>();
            tween.target = label;
            tweens.Add(tween);
        }

        foreach (DOEAnimation anim in tweens)
        {
            anim.animationType = DOTweenAnimationType.Fade;
            anim.id = id;
            anim.duration = duration;
            anim.endValueFloat = endValue;
            anim.isFrom = isFrom;
            // Auto-play and auto-kill are off so the fade waits for an explicit call and survives
            // completion for reuse.
            anim.autoPlay = false;
            anim.autoKill = false;
            anim.CreateTween();
            anim.DOEComplete();
        }
    }
}
