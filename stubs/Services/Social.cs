// Stands in for sign-in (GameCenterSDK: nobody is signed in), the support chat (HelpshiftSDK) and gameplay video
// recording (EveryplaySDK). The chat and the recorder record what was asked of them in Requests.
using System.Collections.Generic;
using UnityEngine;

namespace RC.SDK
{
    public static class GameCenterSDK
    {
        public static string GetUserID()
        {
            return string.Empty;
        }

        public static string GetUserName()
        {
            return string.Empty;
        }
    }

    public static class HelpshiftSDK
    {
        public static readonly List<string> Requests = new List<string>();

        /// <summary>No push token is issued without the push service.</summary>
        public static string GetDeviceToken()
        {
            return string.Empty;
        }

        public static void ShowConversation()
        {
            Requests.Add("ShowConversation");
            Debug.Log("HelpshiftSDK.ShowConversation");
        }
    }

    public static class EveryplaySDK
    {
        public static readonly List<string> Requests = new List<string>();

        public static bool VideoBufferIsActive { get; private set; }

        public static void StartRecording()
        {
            Requests.Add("StartRecording");
            VideoBufferIsActive = true;
        }

        public static void StopRecording()
        {
            Requests.Add("StopRecording");
            VideoBufferIsActive = false;
        }
    }
}
