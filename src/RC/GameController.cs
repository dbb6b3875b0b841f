using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class GameController : UnityEngine.MonoBehaviour
    {
        public static bool needActiveSplashEnd;
        public static UnityEngine.Transform carContainerTransform;
        public static RC.GameController Instance { get; }
        public IEnumerator showSplashLevelEnd() { throw new System.NotImplementedException(); }
    }
}

