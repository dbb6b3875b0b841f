using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public class SplashDevMenu : UnityEngine.MonoBehaviour
    {
        public static bool isLogDebugInfo;
    }
}

