using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class GameEventsData
    {
        public static bool SomeGameEventIsActive { get; }
        public static RC.GameEvent ActiveGameEvent { get; }
    }
}

