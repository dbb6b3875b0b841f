using System;
using System.Collections;
using DG.Tweening.Core;
using UnityEngine;
using DG.Tweening;

public partial class DOEControllerOfAnimationProcess<T> where T : MonoBehaviour, IDOEExecutable {

    /// <summary>
    /// Init this variable for works of TryRunLoop.
    /// </summary>
    public DOGetter<float> Duration;
    public Action ComplateTween;

    public int CountOfLoop;

    private T executable;

    private DOEAbstractManager manager;

    private Coroutine coroutine;

    private float startTimeOfCoroutine;

    private float waitOfCoroutine;

    private bool isPlaying = false;

    private bool isLooping = false;

    public DOEControllerOfAnimationProcess(T executable){
        this.executable = executable;
    }

    public bool IsPlaying {
        get{ return isPlaying; }
    }

    public bool IsLooping {
        get { return isLooping; }
    }

    /// <summary>
    /// Refuses when the object is inactive, a loop is already running, or the count is zero;
    /// otherwise stores the count and starts the loop.
    /// </summary>
    public bool TryRunLoop(float duration, int countOfLoop, Action rewind) {
        if(!executable.gameObject.activeInHierarchy || IsLooping || countOfLoop == 0) {
            return false;
        }

        CountOfLoop = countOfLoop;
        executable.StartCoroutine(loopWithCounterCoroutine(duration, rewind));
        return true;

    }

    /// <summary>
    /// Refuses when the object is inactive. The first run tells the executable's Source that it
    /// started; every run (re)starts the wait of Duration() that ends in FinishPlayDOE.
    /// </summary>
    public bool TryRun() {
        if(!executable.gameObject.activeInHierarchy) {
            return false;
        }
        if(!isPlaying) {
            isPlaying = true;
            manager = executable.Source;
            if(manager != null) {
                manager.DOEStarted(executable);
            }
        }
        ForceStop();
        coroutine = executable.StartCoroutine(onComplateCoroutine(Duration()));
        return true;
    }

    /// <summary>
    /// A reversed tween still needs Duration() less what was left of the current wait, so the wait
    /// restarts with that.
    /// </summary>
    public void Reverse() {
        if(coroutine == null) {
            return;
        }
        float left = waitOfCoroutine - (Time.time - startTimeOfCoroutine);
        ForceStop();
        coroutine = executable.StartCoroutine(onComplateCoroutine(Duration() - left));
    }

    public void FinishLoop() {
        CountOfLoop = 0;
    }

    /// <summary>
    /// Manager and coroutine are cleared before the callbacks run, so the manager is told at most
    /// once even if ComplateTween re-enters.
    /// </summary>
    public void FinishPlayDOE() {
        DOEAbstractManager man = manager;
        manager = null;
        coroutine = null;
        isPlaying = false;
        if(ComplateTween != null) {
            ComplateTween();
        }
        if(man != null) {
            man.DOEStoped(executable);
        }
    }

    public void ForceStop() {
        if(coroutine == null) {
            return;
        }
        executable.StopCoroutine(coroutine);
        coroutine = null;
    }

    IEnumerator onComplateCoroutine(float seconds) {
        startTimeOfCoroutine = Time.time;
        waitOfCoroutine = seconds;
        yield return new WaitForSeconds(seconds);
        FinishPlayDOE();
    }

    /// <summary>
    /// A negative count never reaches zero and loops until FinishLoop sets it to 0; a positive
    /// count runs that many rewinds.
    /// </summary>
    IEnumerator loopWithCounterCoroutine(float seconds, Action rewind) {
        isLooping = true;
        while(CountOfLoop != 0) {
            yield return new WaitForSeconds(seconds);
            rewind();
            if(CountOfLoop > 0) {
                CountOfLoop--;
            }
        }
        isLooping = false;
    }
}
