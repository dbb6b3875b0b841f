using System;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA
{
    /// <summary>
    /// Runs on the main thread, at the next frame, the actions that other threads queue.
    /// </summary>
    public static class MainThreadQueue
    {
        private static readonly Queue<Action> actions = new Queue<Action>();

        /// <summary>
        /// Creates the object whose Update runs the queue.
        /// </summary>
        public static void Init()
        {
            new GameObject("MainThreadQueue").AddComponent<Runner>();
        }

        public static void Enqueue(Action action)
        {
            lock (actions)
            {
                actions.Enqueue(action);
            }
        }

        private class Runner : MonoBehaviour
        {
            private void Update()
            {
                while (true)
                {
                    Action action;
                    lock (actions)
                    {
                        if (actions.Count == 0) return;
                        action = actions.Dequeue();
                    }
                    action();
                }
            }
        }
    }
}
