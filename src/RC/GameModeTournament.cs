using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class GameModeTournament : RC.GameModeBase
    {
        public static ChallengeData TourneyData { get; }
    }
}

