using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class GameEvent
    {
        public EventTarget CurrentEventTarget { get; }
        public EventType CurrentEventType { get; }
        public enum EventTarget
        {
            Loots
        }
        public enum EventType
        {
            DoubleCount
        }
    }
}

