using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA
{
    public static class RCDebug
    {
        public static void StartLogWriter() { throw new System.NotImplementedException(); }
    }
}

