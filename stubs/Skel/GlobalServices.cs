using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class NTP : UnityEngine.MonoBehaviour
{
    public static bool IsOk { get; }
    public static NTP Instance { get; }
    public DateTime DateNow { get; }
}

public class SplashManager : UnityEngine.MonoBehaviour
{
    public static void AddExMoney(string exMoney) { throw new System.NotImplementedException(); }
    public static SplashManager Instance { get; }
    public UnityEngine.GameObject gameObject;
    public static void loadAd(int adId) { throw new System.NotImplementedException(); }
    public static void Init(SplashManager prefab) { throw new System.NotImplementedException(); }
}

public class YAdsController : UnityEngine.MonoBehaviour
{
    public static void ShowVideo(int zone, string desc, Action onSuccess) { throw new System.NotImplementedException(); }
}
