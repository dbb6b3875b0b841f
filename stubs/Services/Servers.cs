// Stands in for the game's servers: cloud sync (SyncManager), coupons (CouponsManager), the remote config download
// (RemoteConfig) and network time (NTP). There is no network: no server answers and NTP.IsOk stays false.
using System;
using UnityEngine;

namespace TORVATIA.SDK
{
    public class SyncManager : MonoBehaviour
    {
        public static SyncManager Instance { get; private set; }

        public static void Init(SyncManager prefab)
        {
            Instance = Instantiate(prefab);
            Debug.Log("SyncManager.Init : sync server asked, no answer");
        }
    }

    public class CouponsManager : MonoBehaviour
    {
        public static CouponsManager Instance { get; private set; }

        public static void Init(CouponsManager prefab)
        {
            Instance = Instantiate(prefab);
            Debug.Log("CouponsManager.Init : coupon server asked, no answer");
        }
    }

    /// <summary>Downloads the remote config JSON; with no server, onLoaded gets null.</summary>
    public static class RemoteConfig
    {
        public static void Load(Action<string> onLoaded)
        {
            Debug.Log("RemoteConfig.Load : config server asked, no answer");
            onLoaded(null);
        }
    }
}

/// <summary>Network time, asked for when the prefab's instance starts.</summary>
public class NTP : MonoBehaviour
{
    public static bool IsOk { get; private set; }

    public static NTP Instance { get; private set; }

    /// <summary>Without a network answer only the device clock is known.</summary>
    public DateTime DateNow
    {
        get { return DateTime.Now; }
    }

    private void Awake()
    {
        Instance = this;
        IsOk = false;
        Debug.Log("NTP : time server asked, no network");
    }
}
