using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class SplashController : UnityEngine.MonoBehaviour
    {
        public static RC.SplashController Instance { get; }
        public bool HasOpenedSplases { get; }
        public RC.UI.SplashLevelEnded splashLevelEnded;
        public void CloseSplash(SplashNames name) { throw new System.NotImplementedException(); }
        public void RegisterOpenedSplash(SplashNames name) { throw new System.NotImplementedException(); }
        public enum SplashNames
        {
            SplashLevelEnded, XmasEventOffer
        }
    }
}

