/*
 * Acts as a manager that is itself executable: it counts the executables that report start and
 * stop, and tells its own manager about itself when the count goes from 0 to 1 and back to 0, so
 * executors can nest. The manager is taken from Source at that first start. The execut overloads
 * make this executor the Source of DOEAnimation targets before invoking them. OnComplete runs when
 * the last running child stops.
 */
using DG.Tweening.Core;
using UnityEngine;
using System;
using DG.Tweening;

public class DOEExecutor : DOEAbstractManager, IDOEExecutable {

    /// <summary>
    /// Parent manager captured from Source when counting starts from zero.
    /// </summary>
    private DOEAbstractManager manager;

    private DOEAbstractManager sourceCache;

    protected int countOfPlayingDOECache = 0;

    /******************************************PUBLIC********************************************/

    public Action OnComplete = () => { };

    /******************************************PROPERTIES********************************************/

    public DOEAbstractManager Source {  get { return sourceCache; } set { sourceCache = value; }  }

    public virtual int CountOfPlayingDOE { get { return countOfPlayingDOECache; } }

    public virtual bool IsPlaying { get { return countOfPlayingDOECache > 0; } }

    /*****************************************OVERRIDE***************************************/
    
    public virtual void DOEStarted(IDOEExecutable executable) {
        // Parent handover happens only on the transition from idle; a previous manager that
        // differs is told through ManagerOfDOEExecutableChanged.
        if(countOfPlayingDOECache == 0) {
            if(manager != sourceCache && manager != null) {
                manager.ManagerOfDOEExecutableChanged(this);
            }
            manager = sourceCache;
            sourceCache = null;
            if(manager != null) {
                manager.DOEStarted(this);
            }
        }
        countOfPlayingDOECache++;
    }

    public virtual void DOEStoped(IDOEExecutable executable) {
        // A surplus stop is logged and the count reset to 0 without running OnComplete or
        // notifying the parent.
        if(countOfPlayingDOECache <= 0) {
            Debug.LogError("DOEExecutor.DOEStoped : CountOfPlayingDOE is less than or equal to 0. Manager["
                + this + "], DOTweenExtended[ " + executable + " ]");
            countOfPlayingDOECache = 0;
            return;
        }
        countOfPlayingDOECache--;
        // OnComplete runs before the parent receives DOEStoped.
        if(countOfPlayingDOECache == 0) {
            OnComplete();
            if(manager != null) {
                manager.DOEStoped(this);
            }
        }
    }

    public virtual void ManagerOfDOEExecutableChanged(IDOEExecutable executable) {
        DOEStoped(executable);
    }

    /********************************************PROTECTED********************************************/

    protected void execut(UnityEngine.Events.UnityEvent e) {
        // Only persistent listeners whose target is a DOEAnimation get this executor as Source.
        for(int i = 0; i < e.GetPersistentEventCount(); i++) {
            DOEAnimation doeTarget = e.GetPersistentTarget(i) as DOEAnimation;
            if(doeTarget != null) {
                doeTarget.Source = this;
            }
        }
        e.Invoke();
    }

    protected void execut(Action e) {
        // Like the UnityEvent overload: Source first, then the delegate runs. Throws on a null
        // delegate.
        Delegate[] invokationList = e.GetInvocationList();
        // Static methods have a null Target and are skipped.
        foreach(var invokation in invokationList) {
            DOEAnimation doeTarget = invokation.Target as DOEAnimation;
            if(doeTarget != null) {
                doeTarget.Source = this;
            }
        }
        e();
    }
}
