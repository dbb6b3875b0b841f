using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class AudioManager : UnityEngine.MonoBehaviour
    {
        public static void PlayLootFx(BaseLoot.LootType lootType) { throw new System.NotImplementedException(); }
        public static void StartControlFxAudio() { throw new System.NotImplementedException(); }
        public static void StopControlFxAudio() { throw new System.NotImplementedException(); }
        public static void PlayFx(ClipNameID id) { throw new System.NotImplementedException(); }
        public static void PlayHitFx(ClipNameID id) { throw new System.NotImplementedException(); }
        public static RC.AudioManager Instance { get; }
        public static void InitAudio(RC.AudioManager prefab) { throw new System.NotImplementedException(); }
        public enum ClipNameID
        {
            Loot_checkpoint, Click_sold, Part_hithead
        }
    }
}

