using System;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// Sound effects: one-shots found by name among the clips (a ClipNameID's name, or "Loot_" and the loot type),
    /// the hit sound on its own source, and the looped control sound of a run. Nothing plays while sound effects
    /// are off in the options.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public enum ClipNameID
        {
            Loot_checkpoint, Click_sold, Part_hithead, Control_loop
        }

        #region private values

        [SerializeField] private AudioClip[] clips = new AudioClip[0];

        private AudioSource fxSource;
        private AudioSource hitSource;
        private AudioSource controlSource;

        #endregion

        public static AudioManager Instance { get; private set; }

        #region MonoBehaviour

        private void Awake()
        {
            fxSource = gameObject.AddComponent<AudioSource>();
            hitSource = gameObject.AddComponent<AudioSource>();
            controlSource = gameObject.AddComponent<AudioSource>();
            controlSource.loop = true;
        }

        #endregion

        #region public methods

        public static void InitAudio(AudioManager prefab)
        {
            Instance = Instantiate(prefab);
        }

        public static void PlayFx(ClipNameID id)
        {
            playOneShot(id.ToString());
        }

        public static void PlayLootFx(BaseLoot.LootType lootType)
        {
            playOneShot("Loot_" + lootType);
        }

        /// <summary>
        /// A hit cuts off the hit sound still playing instead of sounding over it.
        /// </summary>
        public static void PlayHitFx(ClipNameID id)
        {
            AudioClip clip = findClip(id.ToString());
            if (clip == null) return;
            Instance.hitSource.clip = clip;
            Instance.hitSource.Play();
        }

        public static void StartControlFxAudio()
        {
            AudioClip clip = findClip(ClipNameID.Control_loop.ToString());
            if (clip == null) return;
            Instance.controlSource.clip = clip;
            Instance.controlSource.Play();
        }

        public static void StopControlFxAudio()
        {
            if (Instance == null) return;
            Instance.controlSource.Stop();
        }

        #endregion

        #region private methods

        private static void playOneShot(string clipName)
        {
            AudioClip clip = findClip(clipName);
            if (clip == null) return;
            Instance.fxSource.PlayOneShot(clip);
        }

        /// <summary>
        /// The clip to play, or null when audio is not started, sound effects are off or no clip has that name.
        /// </summary>
        private static AudioClip findClip(string clipName)
        {
            if (Instance == null || !CoreDataOptions.soundEffectActive) return null;
            return Array.Find(Instance.clips, clip => clip.name == clipName);
        }

        #endregion
    }
}
