using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA.Data
{
    public class HalloweenActivityManager : UnityEngine.MonoBehaviour
    {
        public static TORVATIA.Data.HalloweenActivityManager Instance { get; }
        public static void Init(TORVATIA.Data.HalloweenActivityManager p) { throw new System.NotImplementedException(); }
    }
}

