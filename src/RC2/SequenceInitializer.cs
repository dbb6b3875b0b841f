using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RC.UI;

namespace RC2
{
    /// <summary>
    /// Runs the initializations added during a frame at the next frame, by priority from first to
    /// last, and in the order they were added within a priority.
    /// </summary>
    public static class SequenceInitializer
    {
        public enum Priority
        {
            first,
            normal,
            last
        }

        class Initialization
        {
            public Priority priority;
            public string name;
            public Action action;
        }

        static List<Initialization> pending = new List<Initialization>();

        static Runner runner;

        public static void AddInitialization(Priority priority, string name, Action action)
        {
            // The runner goes with its scene; what was still pending there goes with it.
            if (!runner)
            {
                pending.Clear();
                runner = new GameObject("[SequenceInitializer]").AddComponent<Runner>();
            }
            pending.Add(new Initialization { priority = priority, name = name, action = action });
        }

        static void runPending()
        {
            List<Initialization> sequence = pending.OrderBy(i => i.priority).ToList();
            pending.Clear();
            foreach (Initialization initialization in sequence)
            {
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("SequenceInitializer.runPending : " + initialization.priority + " " + initialization.name);
                initialization.action();
            }
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                if (pending.Count > 0)
                {
                    runPending();
                }
            }
        }
    }
}
