// Stands in for PlayerPrefsX, the array helper script that keeps arrays in Unity's PlayerPrefs:
// each array is one string pref under its own key; a missing key reads as an empty array.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
    /// <summary> Ints joined by commas. </summary>
    public static bool SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(intArray, i => i.ToString(CultureInfo.InvariantCulture))));
        return true;
    }

    public static int[] GetIntArray(string key)
    {
        string data = PlayerPrefs.GetString(key, string.Empty);
        if (data.Length == 0)
            return new int[0];
        return Array.ConvertAll(data.Split(','), s => int.Parse(s, CultureInfo.InvariantCulture));
    }

    /// <summary> Each string as "length:text", so any text survives. </summary>
    public static bool SetStringArray(string key, string[] stringArray)
    {
        var data = new StringBuilder();
        foreach (string s in stringArray)
            data.Append(s.Length).Append(':').Append(s);
        PlayerPrefs.SetString(key, data.ToString());
        return true;
    }

    public static string[] GetStringArray(string key)
    {
        string data = PlayerPrefs.GetString(key, string.Empty);
        var result = new List<string>();
        int i = 0;
        while (i < data.Length)
        {
            int colon = data.IndexOf(':', i);
            int length = int.Parse(data.Substring(i, colon - i), CultureInfo.InvariantCulture);
            result.Add(data.Substring(colon + 1, length));
            i = colon + 1 + length;
        }
        return result.ToArray();
    }
}
