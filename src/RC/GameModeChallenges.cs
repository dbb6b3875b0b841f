using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class GameModeChallenges : RC.GameModeBase
    {
        public static int CountOfLevels { get; }
        public ChallengeData ChallengeData { get; }
    }
}

