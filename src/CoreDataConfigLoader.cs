using System;
using System.Reflection;
using System.Text.RegularExpressions;
using RC;
using RC.UI;
using UnityEngine;

/// <summary>
/// Applies a config JSON: each "name": number pair sets CoreDataLoader's public static int field of that name
/// (coinsStartingBalance, MAX_TOURNAMENT_LIVES). A config that came from the server and applied is kept in
/// "torralioJsonParam" for the next start. Every load ends by raising LoadingCompleted.
/// </summary>
public static class CoreDataConfigLoader
{
    public static Action<bool> LoadingCompleted = (configWasApply) => { };

    public static void StartParsingConfig(string json, bool fromPrefs)
    {
        int appliedCount = 0;
        if (!string.IsNullOrEmpty(json))
        {
            foreach (Match param in Regex.Matches(json, "\"(\\w+)\"\\s*:\\s*(-?\\d+)"))
            {
                FieldInfo field = typeof(CoreDataLoader).GetField(param.Groups[1].Value, BindingFlags.Public | BindingFlags.Static);
                if (field != null && field.FieldType == typeof(int))
                {
                    field.SetValue(null, Convert.ToInt32(param.Groups[2].Value));
                    appliedCount++;
                }
            }
        }
        bool configWasApply = appliedCount > 0;
        if (configWasApply && !fromPrefs)
        {
            PlayerPrefs.SetString("torralioJsonParam", json);
        }
        if (SplashDevMenu.isLogDebugInfo) Debug.Log("CoreDataConfigLoader.StartParsingConfig : fromPrefs:" + fromPrefs + ", applied " + appliedCount + " params");
        LoadingCompleted(configWasApply);
    }
}
