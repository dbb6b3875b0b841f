// Stands in for the analytics service and the crash reporter (BaseSDK): each analytics event is logged with its
// values and kept in Events; crashes are reported to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RC.SDK
{
    public class Analytics : MonoBehaviour
    {
        public static Analytics Instance { get; private set; }

        public static readonly List<string> Events = new List<string>();

        public static void InitAnalytics(Analytics prefab)
        {
            Instance = Instantiate(prefab);
        }

        public void LogEventApplyNewSyncData(string gcUserId, int coins, ulong lastSyncId)
        {
            log("apply_new_sync_data", gcUserId, coins, lastSyncId);
        }

        public void LogEventBalanceChange(Enum reason, int delta, object balance)
        {
            log("balance_change", reason, delta, balance);
        }

        public void LogEventCheckpointUse(int levelId, string checkpointName, int metres, int countOfTry)
        {
            log("checkpoint_use", levelId, checkpointName, metres, countOfTry);
        }

        public void LogEventFinishWatchAd(string place, string adType, string reward, int amount)
        {
            log("finish_watch_ad", place, adType, reward, amount);
        }

        public void LogEventUseTiket(string item, int count)
        {
            log("use_ticket", item, count);
        }

        private static void log(string eventName, params object[] values)
        {
            string entry = eventName + "(" + string.Join(", ", values) + ")";
            Events.Add(entry);
            Debug.Log("Analytics : " + entry);
        }
    }
}

namespace TORVATIA.SDK
{
    /// <summary>The crash-report SDK: Init reports every unhandled exception to the log.</summary>
    public class BaseSDK : MonoBehaviour
    {
        public virtual void Init()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => Debug.LogError(name + " crash report: " + e.ExceptionObject);
            Debug.Log("BaseSDK.Init : " + name + " reports crashes");
        }
    }
}
