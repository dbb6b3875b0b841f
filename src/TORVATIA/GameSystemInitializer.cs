/*
 * Brings up the game's global services when its object is activated, which GameLoaderController
 * does from its loading coroutine. OnEnable clears the cache and then initialises each service in
 * a fixed order within one frame, and that order, not the order of declaration, decides which
 * service starts first. Every step does nothing when its serialized reference is unset or the
 * service's Instance already exists, so enabling the object again or reloading the scene never
 * makes a second copy. NTP and AnimationPresets are cloned from prefabs, while the others are
 * handed to their class's static initializer.
 */
using UnityEngine;
using TORVATIA.SDK;
using TORVATIA.Data;
using TORVATIA.UI;
using RC;
using RC.UI;
using RC.SDK;

namespace TORVATIA
{
    /// <summary>
    /// Класс отвечающий за инициализацию внешних систем
    /// </summary>
    public class GameSystemInitializer : MonoBehaviour
    {

        #region private values

        [SerializeField] private GameObject NTPpref;
        [SerializeField] private AnimationPresets animationPresets;
        [SerializeField] private GlobalTimeCounter globalTimeCounter;
        [SerializeField] private AudioManager audioManager;
        [SerializeField] private MobInAppService mobInAppService;
        [SerializeField] private SyncManager syncManager;
        [SerializeField] private CouponsManager couponsManager;
        [SerializeField] private TrophyActivityManager trophyActivityManager;
        [SerializeField] private Analytics analyticsManager;
        [SerializeField] private HalloweenActivityManager halloweenActivityManager;
        [SerializeField] private SplashManager splashManager;

        #endregion

        #region MonoBehaviour

        private void OnEnable()
        {
            // Cache cleaning starts before any service exists.
            clearGameCache();
            initNTPServer();
            initAnimationPresets();
            initGlobalTimeCounter();
            initAudio();
            initMobInAppService();
            initSyncManager();
            initCouponsManager();
            initTrophyActivityManager();
            initAnaliticsManager();
            initHalloweenActivityManager();
            initSplashManager();
        }

        #endregion

        #region private methods
        
        /// <summary>
        /// Запускает процесс очистки кеша
        /// </summary>
        private void clearGameCache()
        {
            RCiOSCacheCleaner.StartCleaningCache();
        }

        /// <summary>
        /// Инициализация NTP-сервера
        /// </summary>
        private void initNTPServer()
        {
            // Unlike most steps, this clones a plain GameObject prefab rather than handing a
            // reference to an Init method.
            if (NTPpref != null && NTP.Instance == null)
            {
                GameObject ntp = Instantiate(NTPpref);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initNTPServer : GameLoader: NTP init complete." + ntp.name);
            }
        }

        /// <summary>
        /// Инициализация пресетов анимации
        /// </summary>
        private void initAnimationPresets()
        {
            if (animationPresets != null && AnimationPresets.Instance == null)
            {
                // Instantiating a component clones its whole GameObject and returns the clone's
                // component, whose name is what gets logged.
                AnimationPresets presets = Instantiate(animationPresets);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initNTPServer : GameLoader: AnimationPresets init complete." + presets.name);
            }
        }

        /// <summary>
        /// Инициализация глобального таймера
        /// </summary>
        private void initGlobalTimeCounter()
        {
            if(globalTimeCounter != null && GlobalTimeCounter.Instance == null)
            {
                // GlobalTimeCounter raises the alarm and new-day events that AlarmListner
                // subscribes to in its Start.
                GlobalTimeCounter.InitGlobalTimeCounter(globalTimeCounter);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initGlobalTimeCounter : GameLoader: GlobalTimeCounter init complete.");
            }
        }

        /// <summary>
        /// Инициализация звукового менеджера
        /// </summary>
        private void initAudio()
        {
            if (audioManager != null && AudioManager.Instance == null)
            {
                // The serialized reference goes to the static initializer, and the Instance check
                // above prevents a second call on later enables.
                AudioManager.InitAudio(audioManager);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initAudio : GameLoader: initAudio init complete.");
            }
        }

        /// <summary>
        /// Инициализация сервиса встроенных покупок
        /// </summary>
        private void initMobInAppService()
        {
            if (mobInAppService != null && MobInAppService.Instance == null)
            {
                // Runs after the time counter and audio and before sync, coupons and the rest, in
                // the order set in OnEnable.
                MobInAppService.Init(mobInAppService);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initMobInAppService : GameLoader: MobInAppService init complete.");
            }
        }

        /// <summary>
        /// Инициализация синхронизации данных
        /// </summary>
        private void initSyncManager()
        {
            if (syncManager != null && SyncManager.Instance == null)
            {
                SyncManager.Init(syncManager);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initSyncManager : GameLoader: SyncManager init complete.");
            }
        }

        /// <summary>
        /// Инициализация системы купонов
        /// </summary>
        private void initCouponsManager()
        {
            if (couponsManager != null && CouponsManager.Instance == null)
            {
                // Skipped silently when no CouponsManager is assigned in the inspector; nothing is
                // logged in that case.
                CouponsManager.Init(couponsManager);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initCouponsManager : GameLoader: CouponsManager init complete.");
            }
        }

        /// <summary>
        /// Инициализация менеджера трофеев
        /// </summary>
        private void initTrophyActivityManager()
        {
            if (trophyActivityManager != null && TrophyActivityManager.Instance == null)
            {
                // Like the other steps, this logs only when SplashDevMenu.isLogDebugInfo is set.
                TrophyActivityManager.Init(trophyActivityManager);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initTrophyActivityManager : GameLoader: TrophyActivityManager init complete.");
            }
        }

        /// <summary>
        /// Инициализация менеджера сплэш экранов
        /// </summary>
        private void initSplashManager()
        {
            if(splashManager != null && SplashManager.Instance == null)
            {
                // Declared before the analytics and Halloween steps but called after both in
                // OnEnable, so it is the last initializer to run.
                SplashManager.Init(splashManager);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initTrophyActivityManager : GameLoader: SplashManager init complete.");
            }
        }

        /// <summary>
        /// Инициализация аналитики
        /// </summary>
        private void initAnaliticsManager()
        {
            if(analyticsManager != null && Analytics.Instance == null)
            {
                // Uses InitAnalytics rather than Init but keeps the same null and Instance guard.
                Analytics.InitAnalytics(analyticsManager);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initAnaliticsManager : GameLoader: AnaliticsManager init complete.");
            }
        }

        /// <summary>
        /// Инициализация менеджера хеллоуин-акции
        /// </summary>
        private void initHalloweenActivityManager()
        {
            if (halloweenActivityManager != null && HalloweenActivityManager.Instance == null)
            {
                // An unassigned reference here skips only this service, and the splash manager
                // after it still starts.
                HalloweenActivityManager.Init(halloweenActivityManager);
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameSystemInitializer.initHalloweenActivitymanager : GameLoader: HalloweenActivityManager init complete.");
            }
        }

        #endregion

    }
}
