using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GlobalTimeCounter : UnityEngine.MonoBehaviour
{
    public static bool IsStopwatchEnabled(string name) { throw new System.NotImplementedException(); }
    public static double GetTimeOfStopwatch(string name) { throw new System.NotImplementedException(); }
    public static Action NewDayHasCome;
    public static Action<string> AlarmActivate;
    public static GlobalTimeCounter Instance { get; }
    public static void InitGlobalTimeCounter(GlobalTimeCounter prefab) { throw new System.NotImplementedException(); }
}

