using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA
{
    public static class MainThreadQueue
    {
        public static void Init() { throw new System.NotImplementedException(); }
    }
}

