/*
 * Opens splash windows from the serialized splashes array by their SplashNames value and keeps a
 * list of the ones that are open. Windows add and remove themselves through SplashOpened and
 * SplashClosed, called from their own OnEnable and OnDisable. So openedSplashes follows whether a
 * window is active, not whether RegisterOpenedSplash was called, and HasOpenedSplases reads that
 * list. The static Instance is set in Awake, so it is null until a controller has woken.
 */
using System.Collections.Generic;
using RC.UI;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// Opens splash windows by name and knows which splashes are open.
    /// </summary>
    public class SplashController : MonoBehaviour
    {
        /// <summary>
        /// The last SplashController to run Awake becomes Instance.
        /// </summary>
        private static SplashController instance;

        /// <summary>
        /// The windows that RegisterOpenedSplash opens, found by their splashName.
        /// </summary>
        [SerializeField]
        private BaseWindow[] splashes = new BaseWindow[0];

        public SplashLevelEnded splashLevelEnded;

        /// <summary>
        /// Typed as MonoBehaviour, so any component can report itself here. CloseSplash acts only
        /// on entries that are BaseWindow.
        /// </summary>
        private readonly List<MonoBehaviour> openedSplashes = new List<MonoBehaviour>();

        public static SplashController Instance
        {
            get { return instance; }
        }

        public bool HasOpenedSplases
        {
            get { return openedSplashes.Count > 0; }
        }

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Opens the window with this name.
        /// </summary>
        public void RegisterOpenedSplash(SplashNames name)
        {
            foreach (BaseWindow splash in splashes)
            {
                if (splash.splashName == name)
                {
                    splash.OpenSplash();
                    // Only the first window with the name opens. If no window matches, nothing
                    // happens.
                    return;
                }
            }
        }

        /// <summary>
        /// Hides every open window with this name, clones included.
        /// </summary>
        public void CloseSplash(SplashNames name)
        {
            // Iterates a copy because deactivating a window runs its OnDisable, which calls
            // SplashClosed and removes it from this list during the loop.
            foreach (MonoBehaviour splash in openedSplashes.ToArray())
            {
                BaseWindow window = splash as BaseWindow;
                if (window != null && window.splashName == name)
                {
                    openedSplashes.Remove(window);
                    window.gameObject.SetActive(false);
                }
            }
        }

        public void SplashOpened(MonoBehaviour splash)
        {
            // A window can be enabled more than once; this check keeps a single entry per window.
            if (!openedSplashes.Contains(splash))
            {
                openedSplashes.Add(splash);
            }
        }

        public void SplashClosed(MonoBehaviour splash)
        {
            openedSplashes.Remove(splash);
        }

        public enum SplashNames
        {
            SplashLevelEnded,
            XmasEventOffer,
            StopADSOffer,
            TrophyTskNotification,
            NoDailyLivesMessage,
            RateMe
        }
    }
}
