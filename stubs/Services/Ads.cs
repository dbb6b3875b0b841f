// Stands in for the ad networks: the rewarded-video mediation (MobMediationSDK, MobMediationManager) and the
// Android ad bridge (SplashManager, YAdsController on "AndroidCallUnity"). A test video is always ready unless a
// test's own call says otherwise; a video plays to its end and rewards.
using System;
using UnityEngine;

/// <summary>
/// The Android splash and ad bridge: an ad asked for by a window plays, and one frame later its end is reported
/// to the ShowVideo callback given meanwhile, or else to that window (SendMessage "onAdRewardedVideoResultSuccess").
/// </summary>
public class SplashManager : MonoBehaviour
{
    public static SplashManager Instance { get; private set; }

    /// <summary>The window that asked for the ad (it gets the result).</summary>
    public new GameObject gameObject;

    private int playingAdId = -1;
    internal Action adEnded;

    public static void Init(SplashManager prefab)
    {
        Instance = Instantiate(prefab);
    }

    public static void loadAd(int adId)
    {
        Debug.Log("SplashManager.loadAd : " + adId);
        if (!RC.SDK.MobMediationSDK.VideoReady) return;
        Instance.playingAdId = adId;
        Instance.adEnded = null;
    }

    /// <summary>Purchases the Android activity reports as paid; with no Android there are none.</summary>
    public static void AddExMoney(string exMoney)
    {
        Debug.Log("SplashManager.AddExMoney : paid ids \"" + exMoney + "\", none credited without the Android store");
    }

    internal bool IsPlayingAd
    {
        get { return playingAdId >= 0; }
    }

    private void Update()
    {
        if (playingAdId < 0) return;
        Debug.Log("SplashManager : ad " + playingAdId + " ended");
        playingAdId = -1;
        Action ended = adEnded;
        adEnded = null;
        if (ended != null) ended();
        else if (gameObject != null) gameObject.SendMessage("onAdRewardedVideoResultSuccess");
    }
}

/// <summary>
/// Receives the Android ad callbacks. ShowVideo's callback is called when the video ends: with the ad that a window
/// just started, at that ad's end; otherwise at once, when a video is ready.
/// </summary>
public class YAdsController : MonoBehaviour
{
    public static void ShowVideo(int zone, string desc, Action onSuccess)
    {
        Debug.Log("YAdsController.ShowVideo : zone " + zone + " \"" + desc + "\"");
        if (SplashManager.Instance != null && SplashManager.Instance.IsPlayingAd)
        {
            SplashManager.Instance.adEnded = onSuccess;
            return;
        }
        if (RC.SDK.MobMediationSDK.VideoReady) onSuccess();
    }
}

namespace RC.SDK.AdNetwork
{
    public class MobMediationManager
    {
        public enum ADZones
        {
            failCheckpoint, failCoins, failRefuel, challengeLives
        }
    }
}

namespace RC.SDK
{
    /// <summary>
    /// Rewarded-video mediation: a shown video raises OnAdVideoStarted, OnAdVideoFinished and OnAdRewardedSuccess in
    /// that order.
    /// </summary>
    public class MobMediationSDK
    {
        public enum AdType
        {
            Rewarded
        }

        public static Action OnAdRewardedSuccess = () => { };
        public static Action<AdType> OnAdVideoFinished = (adType) => { };
        public static Action<AdType> OnAdVideoStarted = (adType) => { };

        /// <summary>A test's own call may set it false: then no video is ready.</summary>
        public static bool VideoReady = true;

        public static bool IsRewardedVideoAvalible(RC.SDK.AdNetwork.MobMediationManager.ADZones zone)
        {
            return VideoReady;
        }

        public static void ShowRewardedVideo(RC.SDK.AdNetwork.MobMediationManager.ADZones zone, string place)
        {
            if (!IsRewardedVideoAvalible(zone)) return;
            Debug.Log("MobMediationSDK.ShowRewardedVideo : " + zone + " at " + place);
            OnAdVideoStarted(AdType.Rewarded);
            OnAdVideoFinished(AdType.Rewarded);
            OnAdRewardedSuccess();
        }
    }
}
