using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class GameModeSpecialEvent : RC.GameModeBase
    {
        public static int[] LEVELS_ID;
        public static ChallengeData.ChallengeStatus[] LevelsStatus { get; set; }
    }
}

