using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public class BaseWindow : UnityEngine.MonoBehaviour
    {
        public virtual void CloseSplash() { throw new System.NotImplementedException(); }
        protected virtual void Awake() { throw new System.NotImplementedException(); }
        protected virtual void OnEnable() { throw new System.NotImplementedException(); }
        protected virtual void OnDisable() { throw new System.NotImplementedException(); }
        public void OpenSplash() { throw new System.NotImplementedException(); }
        public RC.SplashController.SplashNames splashName;
        protected virtual void menuUIItemClick() { throw new System.NotImplementedException(); }
        public void closeWindowAction(object sender) { throw new System.NotImplementedException(); }
    }
}

