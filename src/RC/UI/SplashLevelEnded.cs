using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public class SplashLevelEnded : RC.UI.BaseWindow
    {
        public enum HeaderType
        {
            pilotDown
        }
    }
}

