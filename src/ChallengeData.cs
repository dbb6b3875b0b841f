using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeData
{
    public int Attempts { get; set; }
    public int MaxAttempts { get; }
    public static int TodayLiveBoughtCount;
    public static int[] TotalCountOfTry;
    public ChallengeStatus[] LevelsStatus { get; set; }
    public const int LIFE_BUY_COUNT = default;
    public enum ChallengeStatus
    {
        LOCKED, UNLOCKED, COMPLETED
    }
}

