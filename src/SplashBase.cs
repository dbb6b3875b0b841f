using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashBase : UnityEngine.MonoBehaviour
{
    protected virtual void Awake() { throw new System.NotImplementedException(); }
    protected virtual void OnEnable() { throw new System.NotImplementedException(); }
    public virtual void CloseSplash() { throw new System.NotImplementedException(); }
    protected virtual void OnDisable() { throw new System.NotImplementedException(); }
    public DOEOpeningClosing tweenManager;
}

