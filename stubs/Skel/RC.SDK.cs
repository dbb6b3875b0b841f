using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.SDK
{
    public class Analytics : UnityEngine.MonoBehaviour
    {
        public static RC.SDK.Analytics Instance { get; }
        public void LogEventApplyNewSyncData(string gcUserId, int coins, ulong lastSyncId) { throw new System.NotImplementedException(); }
        public void LogEventBalanceChange(Enum reason, int delta, object balance) { throw new System.NotImplementedException(); }
        public void LogEventCheckpointUse(int levelId, string checkpointName, int metres, int countOfTry) { throw new System.NotImplementedException(); }
        public void LogEventFinishWatchAd(string place, string adType, string reward, int amount) { throw new System.NotImplementedException(); }
        public void LogEventUseTiket(string item, int count) { throw new System.NotImplementedException(); }
        public static void InitAnalytics(RC.SDK.Analytics prefab) { throw new System.NotImplementedException(); }
    }
}

namespace RC.SDK
{
    public static class EveryplaySDK
    {
        public static bool VideoBufferIsActive { get; }
        public static void StopRecording() { throw new System.NotImplementedException(); }
        public static void StartRecording() { throw new System.NotImplementedException(); }
    }
}

namespace RC.SDK
{
    public static class GameCenterSDK
    {
        public static string GetUserID() { throw new System.NotImplementedException(); }
        public static string GetUserName() { throw new System.NotImplementedException(); }
    }
}

namespace RC.SDK
{
    public static class HelpshiftSDK
    {
        public static string GetDeviceToken() { throw new System.NotImplementedException(); }
        public static void ShowConversation() { throw new System.NotImplementedException(); }
    }
}

namespace RC.SDK
{
    public class MobMediationSDK
    {
        public static Action OnAdRewardedSuccess;
        public static Action<AdType> OnAdVideoFinished;
        public static bool IsRewardedVideoAvalible(RC.SDK.AdNetwork.MobMediationManager.ADZones zone) { throw new System.NotImplementedException(); }
        public static Action<AdType> OnAdVideoStarted;
        public static void ShowRewardedVideo(RC.SDK.AdNetwork.MobMediationManager.ADZones zone, string place) { throw new System.NotImplementedException(); }
        public enum AdType
        {
            None
        }
    }
}

namespace RC.SDK
{
    public static class NativeSDK
    {
        public static Action ShopPriceWasLoaded;
        public static Action StoreSendCallbackEvent;
    }
}

namespace RC.SDK
{
    public class NativeStore
    {
        public static RC.SDK.NativeStore Instance { get; }
        public string GetFormattedPriceByProductID(string productId) { throw new System.NotImplementedException(); }
    }
}

