using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PlayerPrefsX
{
    public static int[] GetIntArray(string key) { throw new System.NotImplementedException(); }
    public static string[] GetStringArray(string key) { throw new System.NotImplementedException(); }
    public static bool SetIntArray(string key, int[] intArray) { throw new System.NotImplementedException(); }
    public static bool SetStringArray(string key, string[] stringArray) { throw new System.NotImplementedException(); }
}
