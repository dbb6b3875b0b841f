using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA
{
    public static class RCiOSCacheCleaner
    {
        public static void StartCleaningCache() { throw new System.NotImplementedException(); }
    }
}

