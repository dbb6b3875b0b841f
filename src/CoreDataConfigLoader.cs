using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CoreDataConfigLoader
{
    public static void StartParsingConfig(string json, bool fromPrefs) { throw new System.NotImplementedException(); }
    public static Action<bool> LoadingCompleted;
}

