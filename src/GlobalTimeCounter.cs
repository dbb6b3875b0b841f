using System;
using System.Collections.Generic;
using RC.UI;
using TORVATIA;
using UnityEngine;

/// <summary>
/// The game's clock: named alarms kept in PlayerPrefs across runs, the change of day, and named stopwatches on the
/// game's time. Alarms and the day are checked when AlarmListner asks (CheckAlarms) and from then on once a
/// second, so nothing is raised before a listener has subscribed.
/// </summary>
public class GlobalTimeCounter : MonoBehaviour
{
    #region public values

    public static Action NewDayHasCome = () => { };
    public static Action<string> AlarmActivate = (alarmID) => { };

    public static GlobalTimeCounter Instance { get; private set; }

    #endregion

    #region private values

    private const string ALARMS_KEY = "GlobalAlarms";
    private const string DAY_KEY = "GlobalTimeCounterDay";
    private const float CHECK_PERIOD = 1f;

    private static readonly Dictionary<string, float> stopwatches = new Dictionary<string, float>();

    private float nextCheckTime = float.MaxValue;

    #endregion

    #region MonoBehaviour

    private void OnEnable()
    {
        AlarmListner.CheckAlarms += checkAlarms;
    }

    private void OnDisable()
    {
        AlarmListner.CheckAlarms -= checkAlarms;
    }

    private void Update()
    {
        if (Time.time >= nextCheckTime) checkAlarms();
    }

    #endregion

    #region public methods

    public static void InitGlobalTimeCounter(GlobalTimeCounter prefab)
    {
        Instance = Instantiate(prefab);
    }

    /// <summary>
    /// Sets the alarm alarmID to go off at alarmTime, replacing an earlier setting of the same alarm.
    /// </summary>
    public static void SetAlarm(string alarmID, DateTime alarmTime)
    {
        List<string> alarms = new List<string>(PlayerPrefsX.GetStringArray(ALARMS_KEY));
        alarms.RemoveAll(alarm => alarm.Split('=')[0] == alarmID);
        alarms.Add(alarmID + "=" + alarmTime.ToBinary());
        PlayerPrefsX.SetStringArray(ALARMS_KEY, alarms.ToArray());
    }

    public static void StartStopwatch(string name)
    {
        stopwatches[name] = Time.time;
    }

    public static bool IsStopwatchEnabled(string name)
    {
        return stopwatches.ContainsKey(name);
    }

    /// <summary>
    /// Seconds of game time since the stopwatch was started.
    /// </summary>
    public static double GetTimeOfStopwatch(string name)
    {
        return Time.time - stopwatches[name];
    }

    #endregion

    #region private methods

    /// <summary>
    /// Raises NewDayHasCome when the stored day is not today, then AlarmActivate for each alarm whose time has come;
    /// both are stored first, so each is raised once.
    /// </summary>
    private void checkAlarms()
    {
        nextCheckTime = Time.time + CHECK_PERIOD;

        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString(DAY_KEY, string.Empty) != today)
        {
            PlayerPrefs.SetString(DAY_KEY, today);
            NewDayHasCome();
        }

        List<string> waiting = new List<string>();
        List<string> due = new List<string>();
        foreach (string alarm in PlayerPrefsX.GetStringArray(ALARMS_KEY))
        {
            string[] idAndTime = alarm.Split('=');
            if (DateTime.FromBinary(Convert.ToInt64(idAndTime[1])) <= DateTime.Now) due.Add(idAndTime[0]);
            else waiting.Add(alarm);
        }
        if (due.Count == 0) return;

        PlayerPrefsX.SetStringArray(ALARMS_KEY, waiting.ToArray());
        foreach (string alarmID in due)
        {
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("GlobalTimeCounter.checkAlarms : " + alarmID);
            AlarmActivate(alarmID);
        }
    }

    #endregion
}
