using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public class UnityEvent : UnityEngine.Events.UnityEventBase
    {
        public void Invoke() { throw new System.NotImplementedException(); }
        public void AddPersistentListener(UnityEngine.Object target, string methodName) { throw new System.NotImplementedException(); }
    }
}

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        public int GetPersistentEventCount() { throw new System.NotImplementedException(); }
        public UnityEngine.Object GetPersistentTarget(int index) { throw new System.NotImplementedException(); }
    }
}

