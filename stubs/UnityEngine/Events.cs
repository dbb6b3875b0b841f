// A plain stand-in for the Unity engine (UnityEvent with the persistent listeners a scene file holds).
// Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Persistent listeners: a target object and the name of its method without parameters.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [Serializable]
        class PersistentCall
        {
            public Object target;
            public string methodName;
        }

        [SerializeField] List<PersistentCall> calls = new List<PersistentCall>();

        public int GetPersistentEventCount() { return calls.Count; }

        public Object GetPersistentTarget(int index) { return calls[index].target; }

        /// <summary>Adds a listener as the scene file holds it (host/test member).</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            calls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        // Calls each listener's method (public or private) on its target; destroyed targets are skipped.
        protected void InvokePersistent()
        {
            foreach (var call in calls.ToArray())
            {
                if (call.target == null) continue;
                var m = Messages.Find(call.target.GetType(), call.methodName, 0);
                if (m == null) throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                Messages.Invoke(m, call.target, new object[0]);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() { InvokePersistent(); }
    }
}
