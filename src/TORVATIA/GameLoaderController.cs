/*
 * Starts the boot sequence and raises AllComponentsWasLoaded once both the data components and the
 * config are ready. Awake initialises the SDK, logging and the main-thread queue. OnEnable
 * subscribes to the config loader and runs the privacy check, which starts turnOnComponents once
 * per instance. That coroutine loads data and activates the two initializer objects on separate
 * frames. Whichever of it and the config callback finishes second fires the event, and a 10 s
 * fallback fires it if the config never reports.
 */
using UnityEngine;
using System;
using System.Collections;
using TORVATIA.UI;
using RC;
using RC.UI;
using TORVATIA.SDK;

namespace TORVATIA
{
    /// <summary>
    /// Класс с кастомными функциями, запускает инициализацию проекта
    /// </summary>
    public class GameLoaderController : MonoBehaviour
    {
        #region public values

        /// <summary>
        /// Both flags are static, so they outlive scene reloads and are shared by every instance.
        /// </summary>
        public static bool LoadingConfigWasCompleteState = false;

        public static bool AllComponentsWasLoadedState = false;

        public readonly static float COOLDOWN_LOADER_TIME = 10f;

        /// <summary>
        /// Starts as an empty lambda so it can be invoked without subscribers.
        /// </summary>
        public Action AllComponentsWasLoaded = () => { };

        #endregion

        #region private values

        [SerializeField] private BaseSDK HockeyAppSDK;
        [SerializeField] private GameSystemInitializer gameSystemInitializer;
        [SerializeField] private ExtentionsInitializer extentionsInitializer;
        [SerializeField] private GameObject privacySplash;

        private static bool LockLoadingGame = false;

        private bool componentWasLoaded = false;

        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            // A failing SDK init is logged and swallowed so the rest of Awake still runs.
            try
            {
                HockeyAppSDK.Init();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            // Acceptance is written as true on every start, so the check in OkPrivacyBtnClick
            // always passes.
            PlayerPrefs.SetInt("PrivacyPolicy", Convert.ToInt32(true));
            RCDebug.StartLogWriter();
            MainThreadQueue.Init();

            // Runs once per install: with a nonzero sync ID and no AndroidIntVer key, the ID is
            // reset to 1 and the key is written, so the branch is skipped afterwards.
            if (CoreDataSync.service_lastSyncID != 0 && !PlayerPrefs.HasKey("AndroidIntVer"))
            {
                CoreDataSync.service_lastSyncID = 1;
                PlayerPrefs.SetInt("AndroidIntVer", 140000);
            }
        }

        private void OnEnable()
        {
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameLoaderController.OnEnable (6ace42) : componentWasLoaded:" + componentWasLoaded);

            CoreDataConfigLoader.LoadingCompleted += loadingConfigWasCompleteAction;
            OkPrivacyBtnClick();

            // The object is looked up by its exact name, so renaming it here would create a new
            // one on every enable.
            if (!GameObject.Find("AndroidCallUnity"))
            {
                GameObject callUnity = new GameObject();
                callUnity.name = "AndroidCallUnity";
                callUnity.AddComponent<YAdsController>();
            }
        }

        private void OnDisable()
        {
            CoreDataConfigLoader.LoadingCompleted -= loadingConfigWasCompleteAction;
            if (SplashPrivacy.OKPolicyBtnClick != null)
            {
                SplashPrivacy.OKPolicyBtnClick -= OkPrivacyBtnClick;
            }
        }

        #endregion

        #region private methods

        private void OkPrivacyBtnClick()
        {
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameLoaderController.OkPrivacyBtnClick");
            if (Convert.ToBoolean(PlayerPrefs.GetInt("PrivacyPolicy", Convert.ToInt32(false))))
            {
                if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameLoaderController.OkPrivacyBtnClick componentWasLoaded:" + componentWasLoaded);

                LockLoadingGame = false;
                // componentWasLoaded keeps repeated OnEnable calls from starting the coroutine
                // twice.
                if (!componentWasLoaded)
                {
                    componentWasLoaded = true;
                    // The coroutine is started by name, so this string must match the method name.
                    StartCoroutine("turnOnComponents");
                }
            }
        }

        private IEnumerator turnOnComponents()
        {
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameLoaderController.turnOnComponents (18d825-0) : start");
            // The yields spread data loading and the two initializer activations over separate
            // frames.
            yield return null;
            CoreDataLoader.LoadContentFromAsset();
            CoreDataLoader.LoadAllData();
            gameSystemInitializer.gameObject.SetActive(true);
            yield return null;
            extentionsInitializer.gameObject.SetActive(true);
            yield return null;
            AllComponentsWasLoadedState = true;
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameLoaderController.turnOnComponents (18d825-1) : LoadingConfigWasCompleteState:" + LoadingConfigWasCompleteState);
            if (LoadingConfigWasCompleteState)
            {
                AllComponentsWasLoaded();
            }


            // AllComponentsWasLoadedState is already true here, so the fallback fires only if the
            // config never reported, and setting its flag first stops a late callback from firing
            // the event again.
            yield return new WaitForSeconds(COOLDOWN_LOADER_TIME);
            if(SplashDevMenu.isLogDebugInfo) Debug.LogFormat("GameLoaderController.turnOnComponents (18d825-2) : LoadingConfigWasCompleteState:{0}, AllComponentsWasLoadedState:{1}", LoadingConfigWasCompleteState, AllComponentsWasLoadedState);
            if(!LoadingConfigWasCompleteState || !AllComponentsWasLoadedState)
            {
                LoadingConfigWasCompleteState = true;
                AllComponentsWasLoaded();
            }
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameLoaderController.turnOnComponents (18d825-3) : end");
        }

        /// <summary>
        /// Действие, срабатывает после того, как конфиг был загружен
        /// </summary>
        /// <param name="configWasApply"></param>
        private void loadingConfigWasCompleteAction(bool configWasApply)
        {
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("GameLoaderController.loadingConfigWasCompleteAction : configWasApply " + configWasApply);
            // Fires the event only when components are already loaded and the config has not
            // reported before; otherwise it just records the config, so turnOnComponents fires the
            // event later.
            if (AllComponentsWasLoadedState)
            {
                if (!LoadingConfigWasCompleteState)
                {
                    LoadingConfigWasCompleteState = true;
                    AllComponentsWasLoaded();
                }
            }
            else
            {
                LoadingConfigWasCompleteState = true;
            }
        }

        #endregion
    }
}
