using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC2
{
    public static class SequenceInitializer
    {
        public static void AddInitialization(Priority priority, string name, Action action) { throw new System.NotImplementedException(); }
        public enum Priority
        {
            last
        }
    }
}

