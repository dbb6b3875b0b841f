/*
 * Adds a command layer over DOTweenAnimation. Every run goes through a lazily built
 * DOEControllerOfAnimationProcess, which times the tween's duration, reports start and stop to the
 * manager held in Source, and finishes the tween when the wait ends. The ById, All and AllById
 * variants look up sibling DOEAnimation components on the same GameObject and run the matching
 * command on them. The single-target ById helpers and the All methods first pass this component's
 * Source to each component they run. The tween is built by init, from Awake or OnEnable until one
 * build succeeds, or lazily by tryRun on the first play. ActionAfterCreation picks the state a
 * newly built tween is moved to.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Text;

[AddComponentMenu ("DOE/DOEAnimation")]
public class DOEAnimation : DOTweenAnimation, IDOEExecutable {

    /// <summary>
    /// Temp variable which is set by DOTweenExtendedUtils when creating sequences
    /// </summary>
    [HideInInspector]
    public TypesOfActions ActionAfterCreation;

    /****************************************RUNTIME************************************/

    private DOEControllerOfAnimationProcess<DOEAnimation> controllerCahce;

    private DOEAnimation[] otherTweens;

    /// <summary>
    /// Manager that the next run reports to; the controller reads it through Source on its first
    /// TryRun, and the ById helpers move it from this component to the target.
    /// </summary>
    private DOEAbstractManager sourceCache;

    /// <summary>
    /// Last sleep coroutine started; only written through the coroutine property so an older one is
    /// stopped first.
    /// </summary>
    private Coroutine coroutineCache;

    /// <summary>
    /// Set only after init builds a non-null tween, so an inactive, invalid or failed component
    /// retries init on every later OnEnable.
    /// </summary>
    private bool hasAlreadyInitialized = false;

    /// <summary>
    /// Built on first access, so OnDisable checks controllerCahce directly to avoid creating a
    /// controller for a component that never ran.
    /// </summary>
    private DOEControllerOfAnimationProcess<DOEAnimation> controller {
        get {
            if(controllerCahce == null) {
                initController();
            }
            return controllerCahce;
        }
    }

    public DOEAbstractManager Source {
        get { return sourceCache; }
        set { sourceCache = value; }
    }

    /// <summary>
    /// Write-only: assigning stops the previous sleep coroutine, so a new DOESleepAndPlay call
    /// cancels a pending one and assigning null only stops.
    /// </summary>
    private Coroutine coroutine {
        set {
            if(coroutineCache != null) {
                StopCoroutine(coroutineCache);
            }
            coroutineCache = value;
        }
    }

    // Use this for initialization
    protected virtual void Awake () {
        if(!hasAlreadyInitialized) {
            init();
        }
    }

    protected virtual void OnEnable() {
        if(!hasAlreadyInitialized) {
            init();
        }
    }



    /// <summary>
    /// A play still in progress is finished here so ComplateTween runs and the Source still gets
    /// its DOEStoped call, keeping its count balanced.
    /// </summary>
    protected virtual void OnDisable() {

        if(controllerCahce != null && controller.IsPlaying) {
            controller.FinishPlayDOE();
            controller.ForceStop();
        }
        coroutine = null;
    }

    public void DOESleepAndPlay(float seconds) {
        coroutine = StartCoroutine(sleepAndPlayCoroutine(seconds));
    }

    /// <summary>
    /// Completes DOEAnimation targets of onStart and onPlay first, then sends its own tween to the
    /// end of its current direction. The controller's pending wait is left running.
    /// </summary>
    public void DOEComplete() {
        if(hasOnStart) {
            complateTarget(onStart);
        }
        if(hasOnPlay) {
            complateTarget(onPlay);
        }

        if(tween != null) {
            if(tween.isBackwards) {
                tween.Rewind();
            } else {
                tween.Complete();
            }
        }
    }

    public void DOESleepAndPlayNext(float seconds) {
        coroutine = StartCoroutine(sleepAndPlayNextCoroutine(seconds));
    }

    /// <summary>
    /// tryRun returns false while the GameObject is inactive in the hierarchy, and then nothing
    /// plays.
    /// </summary>
    public void DOEPlay() {
        if(tryRun()) {
            if(tween != null) {
                tween.Play();
            }
        }
    }

    /// <summary>
    /// The call is chosen by direction, the reverse of DOEComplete.
    /// </summary>
    public void DOERewind() {
        if(tween != null) {
            if(tween.isBackwards) {
                tween.Complete();
            } else {
                tween.Rewind();
            }
        }
    }

    public void DOEPlayBackwards() {
        if(tryRun()) {
            if(tween != null) {
                tween.PlayBackwards();
            }
        }
    }

    public void DOERestart() {
        if(tryRun()) {
            if(tween != null) {
                tween.Restart();
            }
        }
    }

    /// <summary>
    /// If any DOEAnimation on this object is playing, all playing ones are flipped and this one is
    /// not restarted; only when none play does it restart, with its delay included.
    /// </summary>
    public void DOERestartOrFlip(){
        if(DOEFlipAllDOETweens()) {
            return;
        }
        if(tryRun() && (tween != null)) {
            tween.Restart(true);
        }
    }

    public void DOEPause() {
        if(tween != null) {
            tween.Pause();
        }
    }

    public void DOETogglePause() {
        if(tween != null) {
            tween.TogglePause();
        }
    }

    /// <summary>
    /// Reverse reschedules the finish to Duration() minus the time that was left. Example: duration
    /// 2, flipped 0.5s in, left is 1.5, so the new wait is 0.5s, the time needed to return.
    /// </summary>
    public void DOEFlip() {
        if(tween != null) {
            tween.Flip();
        }
        controller.Reverse();
    }

    /// <summary>
    /// Kills the old tween without completing it and rebuilds from the current fields, so changes
    /// such as those made by CopyFields take effect.
    /// </summary>
    public void DOECommit() {
        if(tween != null) {
            tween.Kill(false);
        }
        CreateTween();
    }

    public void DOECommitAndPlay() {
        DOECommit();
        DOEPlay();
    }

    /// <summary>
    /// Does nothing without a tween. TryRunLoop refuses while inactive, already looping or with a
    /// count of 0. Each wait of duration ends in Restart(true); with count 3 the tween restarts
    /// three times, and a negative count repeats until DOEFinishLoop. Looping does not go through
    /// TryRun, so Source is not notified.
    /// </summary>
    public void DOEStarLoop(int countOfLoop) {
        if(tween != null) {
            if(controller.TryRunLoop(duration, countOfLoop, () => tween.Restart(true))){
                tween.Play();
            }
        }
    }

    /// <summary>
    /// The count can change while a loop runs; if it is set to 0 during a wait, that wait still
    /// ends in one restart before the loop exits.
    /// </summary>
    public void DOESetLoop(int countOfLoop) {
       controller.CountOfLoop = countOfLoop;
    }
    public void DOEFinishLoop() {
        controller.FinishLoop();
    }

    /// <summary>
    /// Returns the first component in GetComponents order whose id matches, or null.
    /// </summary>
    public DOEAnimation GetDOTweenExtendedById(string id){
        DOEAnimation[] tweens = gameObject.GetComponents<DOEAnimation>();
        foreach(var tween in tweens) {
            if(tween.id.Equals(id)) {
                return tween;
            }
        }
        return null;
    }

    public void DOEPlayBackwardsById(string id){
        applyToDOETweenById(id, (anim) => anim.DOEPlayBackwards());
    }
    public void DOEPlayById(string id) {
        applyToDOETweenById(id, (anim) => anim.DOEPlay());
    }
    public void DOERewindById(string id){
        applyToDOETweenById(id, (anim) => anim.DOERewind());
    }
    public void DOERestartById(string id){
        applyToDOETweenById(id, (anim) => anim.DOERestart());
    }
    /// <summary>
    /// Flips every playing component with this id; only when none is playing does it restart the
    /// first match.
    /// </summary>
    public void DOERestartOrFlipById(string id){
        if(DOEFlipDOETweensAllById(id)){
            return;
        }
        DOERestartById(id);
    }
    /// <summary>
    /// Unlike the applyToDOETweenById commands, leaves Source on both components untouched.
    /// </summary>
    public void DOECommitById(string id){
        DOEAnimation anim = GetDOTweenExtendedById(id);
        if(anim != null) {
            anim.DOECommit();
        }
    }
    public void DOECommitAndPlayById(string id){
        applyToDOETweenById(id, (anim) => anim.DOECommitAndPlay());
    }
    /// <summary>
    /// Expects "id;seconds" with seconds in invariant-culture format, so "fade;0.5" always reads
    /// 0.5. A param without ';' fails on parts[1].
    /// </summary>
    public void DOESleepAndPlayById(string param) {
        string[] parts = param.Split(';');
        string id = parts[0];
        float seconds = float.Parse(parts[1], CultureInfo.InvariantCulture);
        coroutine = StartCoroutine(sleepAndPlayByIdCoroutine(seconds, id));
    }
    public void DOESleepAndPlayById(string id, float seconds) {
        coroutine = StartCoroutine(sleepAndPlayByIdCoroutine(seconds, id));
    }
    public void DOECompleteById(string id){
        var anim = GetDOTweenExtendedById(id);
        if(anim != null) {
            anim.DOEComplete();
        }
    }
    public void DOEPauseById(string id){
        var anim = GetDOTweenExtendedById(id);
        if(anim != null) {
            anim.DOEPause();
        }
    }

    /// <summary>
    /// Every DOEAnimation here, this one included, gets this component's Source, which is not
    /// cleared; each one that starts calls DOEStarted on it, so the manager counts one per
    /// component.
    /// </summary>
    public void DOEPlayAll() {
        var tweens = gameObject.GetComponents<DOEAnimation>();
        foreach(var t in tweens) {
            t.Source = sourceCache;
            t.DOEPlay();
        }
    }

    public void DOERestartAll() {
        var tweens = gameObject.GetComponents<DOEAnimation>();
        foreach(var t in tweens) {
            t.Source = sourceCache;
            t.DOERestart();
        }
    }

    public void DOERewindAll() {
        var tweens = gameObject.GetComponents<DOEAnimation>();
        foreach(var t in tweens) {
            t.DOERewind();
        }
    }
    /// <summary>
    /// Only components whose controller is playing are flipped; reading controller creates it if
    /// missing. An exception on one component is logged and the loop goes on with the rest. Returns
    /// true if any was flipped.
    /// </summary>
    public bool DOEFlipAllDOETweens() {
        var tweens = gameObject.GetComponents<DOEAnimation>();
        bool fliped = false;
        foreach(var t in tweens) {
            try {
                if(t.controller.IsPlaying) {
                    t.DOEFlip();
                    fliped = true;
                }
            } catch(Exception e) {
                string msg = "DOEAnimation.DOEFlipAllDOETweens : (92baba) Error. ";
                if(t == null) {
                    msg += "anim : null";
                } else if(t.controller == null) {
                    msg += "controller : null";
                }
                msg += '\n' + e.ToString();
                Debug.LogError(msg);
            }
        }
        return fliped;
    }

    public void DOEPlayAllById(string id) {
        applyToAllDOETweensById(id, (DOEAnimation anim) => anim.DOEPlay());
    }

    public void DOERestartAllById(string id) {
        applyToAllDOETweensById(id, (DOEAnimation anim) => anim.DOERestart());
    }

    public void DOERewindAllById(string id) {
        applyToAllDOETweensById(id, (DOEAnimation anim) => anim.DOERewind());
    }

    /// <summary>
    /// Same as DOEFlipAllDOETweens restricted to one id, without the per-component catch.
    /// </summary>
    public bool DOEFlipDOETweensAllById(string id) {
        var tweens = gameObject.GetComponents<DOEAnimation>();
        bool fliped = false;
        foreach(var t in tweens) {
            if(t.controller.IsPlaying && t.id.Equals(id)) {
                t.DOEFlip();
                fliped = true;
            }
        }
        return fliped;
    }
        
    public void CopyFields(DOEAnimation target) {
        CopyFields(this, target);
    }

    /// <summary>
    /// DOEExecutor and DOEExecutorComponent put this text into their DOEStoped error messages.
    /// </summary>
    public override string ToString() {
        StringBuilder sb = new StringBuilder();
        sb.Append("name:").Append(name)
            .Append("; type:").Append(GetType().ToString())
            .Append("; id:").Append(id)
            .Append("; activeSelf:").Append(gameObject.activeSelf)
            .Append("; activeInHierarchy:").Append(gameObject.activeInHierarchy);
        if(tween == null) {
            sb.Append("; Tween is null;");
        } else {
            sb.Append("; isBackwards:").Append(tween.isBackwards);
        }
        return sb.ToString();
    }
    /*************************************STATIC******************************************/

    public static void CopyFields(DOEAnimation source, DOEAnimation taget) {
        // Copies settings and event references only; the target's existing tween is not rebuilt
        // until DOECommit. UnityEvent fields are assigned by reference, so both components share
        // the same event objects.
        taget.delay = source.delay;
        taget.duration = source.duration;
        taget.easeType = source.easeType;
        taget.easeCurve = source.easeCurve;
        taget.loopType = source.loopType;
        taget.loops = source.loops;
        taget.id = source.id;
        taget.isRelative = source.isRelative;
        taget.isFrom = source.isFrom;
        taget.autoKill = source.autoKill;
        taget.isActive = source.isActive;
        taget.isValid = source.isValid;
        taget.animationType = source.animationType;
        taget.autoPlay = source.autoPlay;

        taget.endValueFloat = source.endValueFloat;
        taget.endValueV3 = source.endValueV3;
        taget.endValueColor = source.endValueColor;
        taget.endValueRect = source.endValueRect;
        taget.optionalBool0 = source.optionalBool0;
        taget.optionalInt0 = source.optionalInt0;
        taget.endValueString = source.endValueString;
        taget.optionalFloat0 = source.optionalFloat0;
        taget.optionalString = source.optionalString;
        taget.optionalRotationMode = source.optionalRotationMode;
        taget.optionalScrambleMode = source.optionalScrambleMode;

        taget.isIndependentUpdate = source.isIndependentUpdate;
        taget.hasOnComplete = source.hasOnComplete;
        taget.hasOnPlay = source.hasOnPlay;
        taget.hasOnStart = source.hasOnStart;
        taget.hasOnStepComplete = source.hasOnStepComplete;
        taget.hasOnUpdate = source.hasOnUpdate;
        taget.onComplete = source.onComplete;
        taget.onPlay = source.onPlay;
        taget.onStart = source.onStart;
        taget.onStepComplete = source.onStepComplete;
        taget.onUpdate = source.onUpdate;
    }

    /// <summary>
    /// The old tween is killed without completing before the reference is replaced.
    /// </summary>
    public static void SetTween(ref Tween tween, Tween value) {
        if(tween != null) {
            tween.Kill(false);
        }
        tween = value;
    }

    /******************************PRIVATE***********************************************/

    private void initController() {
        // Duration reads the duration field on each call, so later edits are picked up;
        // ComplateTween runs when the controller's wait ends.
        if(controllerCahce == null) {
            controllerCahce = new DOEControllerOfAnimationProcess<DOEAnimation>(this);

            controllerCahce.Duration = () => {
                return duration;
            };
            controllerCahce.ComplateTween = complateTween;
        }
    }

    /// <summary>
    /// this is because DOTweenAnimation have Awake() method and do not have init() methid :(
    /// </summary>
    private void init () {

        if(hasAlreadyInitialized) {
            return;
        }

        // Leaves hasAlreadyInitialized false so a later OnEnable can try again.
        if(!isActive || !isValid) {
            return;
        }

        CreateTween();

        if(tween == null) {
            Debug.LogWarning("DOEAnimatio.init : Initialization failed. tween == null");
            return;
        }

        hasAlreadyInitialized = true;

        // With isFrom the two calls swap, so Rewind completes a From tween and Complete rewinds
        // it.
        if(ActionAfterCreation == TypesOfActions.Rewind) {
            if(tween != null) {
                if(isFrom) {
                    tween.Complete();
                } else {
                    tween.Rewind();
                }
            }
        } else if(ActionAfterCreation == TypesOfActions.Complete) {
            if(tween != null) {
                if(isFrom) {
                    tween.Rewind();
                } else {
                    tween.Complete();
                }
            }
        }
    }

    /// <summary>
    /// Reaches only persistent (inspector-set) listeners whose target is a DOEAnimation; listeners
    /// added at runtime are not completed.
    /// </summary>
    private void complateTarget(UnityEngine.Events.UnityEvent e) {
        for (int i = 0; i < e.GetPersistentEventCount(); i++) {
            DOEAnimation doeTarget = e.GetPersistentTarget(i) as DOEAnimation;
            if(doeTarget != null) {
                doeTarget.DOEComplete();
            }
        }
    }

    /// <summary>
    /// Takes this component's Source and clears it here even when no id matches, then hands it to
    /// the first matching component only before running f.
    /// </summary>
    private void applyToDOETweenById(string id, Action<DOEAnimation> f) {
        DOEAbstractManager manager = sourceCache;
        sourceCache = null;
        var tweens = gameObject.GetComponents<DOEAnimation>();
        foreach(var t in tweens) {
            if(t.id.Equals(id)) {
                t.Source = manager;
                f(t);
                return;
            }
        }
    }

    /// <summary>
    /// Like applyToDOETweenById, but the same manager goes to every matching component, so each one
    /// that starts is counted by that manager.
    /// </summary>
    private void applyToAllDOETweensById(string id, Action<DOEAnimation> f) {
        DOEAbstractManager manager = sourceCache;
        sourceCache = null;
        var tweens = gameObject.GetComponents<DOEAnimation>();
        foreach(var t in tweens) {
            if(t.id.Equals(id)) {
                t.Source = manager; ;
                f(t);
            }
        }
    }

    private WaitForSeconds DOEWaitForSeconds(float seconds) {
        return new WaitForSeconds(seconds);
    }

    /// <summary>
    /// Runs when the controller's wait ends: an autoKill tween is killed without completing;
    /// otherwise it snaps to the end of its current direction.
    /// </summary>
    void complateTween() {
        if(tween != null) {
            if(autoKill) {
                tween.Kill(false);
            } else {
                if(tween.isBackwards) {
                    tween.Rewind();
                } else {
                    tween.Complete();
                }
            }
        }
    }

    /// <summary>
    /// CreateTween can still leave tween null, which is why callers check it again; the result is
    /// the controller's refusal only when inactive.
    /// </summary>
    bool tryRun(){
        if(tween == null) {
            CreateTween();
        }
        return controller.TryRun();
    }

    /*****************************************COROUTINE*********************************/

    IEnumerator sleepAndPlayCoroutine(float seconds) {
        // These coroutines resume through the base DOPlay methods, not DOEPlay, so the
        // controller's timed finish is not started.
        DOPause();
        yield return DOEWaitForSeconds(seconds);
        DOPlay();
    }

    IEnumerator sleepAndPlayByIdCoroutine(float seconds, string id) {
        DOPause();
        yield return DOEWaitForSeconds(seconds);
        DOPlayById(id);
    }
    IEnumerator sleepAndPlayNextCoroutine(float seconds) {
        DOPause();
        yield return DOEWaitForSeconds(seconds);
        DOPlayNext();
    }

    /*************************************ENUMERATION**********************************/
    public enum TypesOfActions : int{
        /// <summary>
        /// Leaves a new tween in the state CreateTween gave it.
        /// </summary>
        Nothing,
        Rewind,
        Complete
    }
}
