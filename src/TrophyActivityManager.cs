using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrophyActivityManager : UnityEngine.MonoBehaviour
{
    public static TrophyActivityManager Instance { get; }
    public void ReloadData() { throw new System.NotImplementedException(); }
    public static void Init(TrophyActivityManager prefab) { throw new System.NotImplementedException(); }
}

