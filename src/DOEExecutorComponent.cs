/*
 * A MonoBehaviour that counts running executables through DOEStarted and DOEStoped and runs
 * OnComplete when the count returns to 0. It does not forward start or stop to a manager of its
 * own. Its execut overloads set itself as Source on any IDOEExecutable target before invoking.
 */
using DG.Tweening.Core;
using UnityEngine;
using System;
using DG.Tweening;

public class DOEExecutorComponent : MonoBehaviour, DOEAbstractManager, IDOEExecutable {

    private DOEAbstractManager sourceCache;

    protected int countOfPlayingDOECache = 0;

    /*****************************************PUBLIC*************************************/

    public Action OnComplete = () => { };

    /*****************************************PROPERTIES****************************************/

    public DOEAbstractManager Source {  get { return sourceCache; } set { sourceCache = value; }  }

    public virtual int CountOfPlayingDOE { get { return countOfPlayingDOECache; } }

    public virtual bool IsPlaying { get { return countOfPlayingDOECache > 0;} }

    /**************************************OVERRIDE*********************************************/

    public virtual void DOEStarted(IDOEExecutable executable) {
        // Counts every start; it has no idle-transition handling.
        countOfPlayingDOECache++;
    }

    public virtual void DOEStoped(IDOEExecutable executable) {
        // A surplus stop is logged and the count reset to 0 without running OnComplete.
        if(countOfPlayingDOECache <= 0) {
            Debug.LogError("DOEExecutorComponent.DOEStoped : CountOfPlayingDOE is less than or equal to 0. Manager["
                + this + "], DOTweenExtended[ " + executable + " ]");
            countOfPlayingDOECache = 0;
            return;
        }
        countOfPlayingDOECache--;
        if(countOfPlayingDOECache == 0 && OnComplete != null) {
            OnComplete();
        }
    }

    public virtual void ManagerOfDOEExecutableChanged(IDOEExecutable executable) {
        DOEStoped(executable);
    }


    /*******************************************PROTECTED*****************************************/
    protected void execut(UnityEngine.Events.UnityEvent e) {
        // With no persistent listeners no executable will ever report a stop, so OnComplete runs
        // at once.
        if(e.GetPersistentEventCount() == 0 && OnComplete != null) {
            OnComplete();
            return;
        }
        for(int i = 0; i < e.GetPersistentEventCount(); i++) {
            // Any IDOEExecutable target, not only DOEAnimation, gets this component as Source, so
            // nested executors report here.
            IDOEExecutable doeTarget = e.GetPersistentTarget(i) as IDOEExecutable;
            if(doeTarget != null) {
                doeTarget.Source = this;
            }
        }
        e.Invoke();
    }

    protected void execut(Action e) {
        // Throws on a null delegate; static methods have a null Target and are skipped.
        Delegate[] invokationList = e.GetInvocationList();
        foreach(var invokation in invokationList) {
            IDOEExecutable doeTarget = invokation.Target as IDOEExecutable;
            if(doeTarget != null) {
                doeTarget.Source = this;
            }
        }
        e();
    }

}
