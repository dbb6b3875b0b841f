/*
 * A pop-up for when the player has no daily lives left. It offers extra attempts for in-game
 * currency or for a rewarded video. OnEnable reads the current game-mode data, wires the buttons
 * and the new-day refresh, and hides the video button when no video is ready; OnDisable undoes all
 * of that. Paying goes through CurrencyManager.TryBuy with buyAttempts as its callback, and the
 * video path ends in onAdRewardedVideoResultSuccess. Both paths add ChallengeData.LIFE_BUY_COUNT
 * attempts and set the game state to startGame.
 */
using RC;
using RC.Currency;
using RC.SDK;
using RC.SDK.AdNetwork;
using UnityEngine;

namespace RC.UI
{
    public class NoDailyLivesMessage : BaseWindow
    {
        [SerializeField]
        private SimpleBtn btnWatchVideo;
        [SerializeField]
        private SimpleBtn btnPay;

        [SerializeField]
        private tk2dTextMesh currencyTextMesh;
        [SerializeField]
        private tk2dTextMesh countLifeMesh;
        [SerializeField]
        private tk2dSprite iconOfAttempts;

        /// <summary>
        /// Game-mode data cached on each OnEnable. The price, icon and reward come from it.
        /// </summary>
        private RC.GameMode.IDataOfGameMode data;

        /// <summary>
        /// The pay button's local position, saved only when the video button gets hidden, so that
        /// OnDisable can restore it.
        /// </summary>
        private Vector3 payPosition;

        /// <summary>
        /// Filled by the first instance to run Awake; later instances leave it unchanged.
        /// </summary>
        private static NoDailyLivesMessage instanceCache;
        private NoDailyLivesMessage()
        {

        }

        public static NoDailyLivesMessage instance
        {
            get
            {
                return instanceCache;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Only the first Awake fills the cache. Every instance then starts hidden until it is
            // opened.
            if (instanceCache == null)
            {
                instanceCache = gameObject.GetComponent<NoDailyLivesMessage>();
            }
            gameObject.SetActive(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            data = CoreData.gameMode.Data;

            // Handlers are added here and removed in OnDisable, so each open adds exactly one of
            // each.
            btnPay.OnButtonClick += clickPayAction;
            btnWatchVideo.OnButtonClick += clickWatchVideoAction;

            // A day change while the window is open refreshes the icon, price and count text.
            GlobalTimeCounter.NewDayHasCome += updateView;

            // With no rewarded video ready the video button is hidden and the pay button is moved
            // to x = 0 so it sits alone in the centre. Both are put back when the window closes.
            if (!RC.SDK.MobMediationSDK.IsRewardedVideoAvalible(MobMediationManager.ADZones.challengeLives))
            {
                btnWatchVideo.gameObject.SetActive(false);
                payPosition = btnPay.transform.localPosition;
                btnPay.transform.localPosition = new Vector3(0f, btnPay.transform.localPosition.y, btnPay.transform.localPosition.z);
            }

            updateView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            btnPay.OnButtonClick -= clickPayAction;
            btnWatchVideo.OnButtonClick -= clickWatchVideoAction;
            GlobalTimeCounter.NewDayHasCome -= updateView;

            // A hidden video button means the pay button was moved, so this one check restores
            // both.
            if (!btnWatchVideo.gameObject.activeSelf)
            {
                btnWatchVideo.gameObject.SetActive(true);
                btnPay.transform.localPosition = payPosition;
            }
        }

        private void clickWatchVideoAction(object sender)
        {
            if (SplashDevMenu.isLogDebugInfo) UnityEngine.Debug.Log("NoDailyLivesMessage.clickWatchVideoAction : ShowAd zoneIDdailyLives");
            // SplashManager is handed this window's object before loadAd is called.
            SplashManager.Instance.gameObject = gameObject;
            SplashManager.loadAd(4);
        }

        private void clickPayAction(object sender)
        {
            // Only the price and the reason are passed, with buyAttempts as the last argument; the
            // attempts are granted by that method, not here.
            CurrencyManager.TryBuy(data.AttemptsPrice, CurrencyManager.REASON_OF_CHANGE.buy_daily_lives, null, buyAttempts);
        }

        private void buyAttempts(object sender = null)
        {
            // OnBuyAttempts runs on the cached data. The count is then raised on
            // CoreData.gameMode.Data, which is read afresh.
            data.OnBuyAttempts();

            CoreData.gameMode.Data.Attempts += ChallengeData.LIFE_BUY_COUNT;
            CloseSplash();
            // The window is closed before the state is set to startGame.
            CoreData.gameState = CoreData.GameState.startGame;
        }

        public void ShowMessage()
        {
            OpenSplash();
        }

        private void updateView()
        {
            iconOfAttempts.SetSprite(data.AttemptsBigIcon);
            currencyTextMesh.text = data.AttemptsPrice.FormattedValue;
            // The reward count is prefixed with a plus sign. For example, a LIFE_BUY_COUNT of 3
            // shows as "+3".
            countLifeMesh.text = "+" + ChallengeData.LIFE_BUY_COUNT;
        }

        private void ShowAd()
        {
            if (MobMediationSDK.IsRewardedVideoAvalible(MobMediationManager.ADZones.challengeLives))
            {
                if (SplashDevMenu.isLogDebugInfo) UnityEngine.Debug.Log("NoDailyLivesMessage.ShowAd");
                // Each handler removes itself when it fires, so each ShowAd call adds one pair for
                // a single video.
                MobMediationSDK.OnAdVideoStarted += onAdRewardedVideoStarted;
                MobMediationSDK.OnAdRewardedSuccess += onAdRewardedVideoResultSuccess;
                MobMediationSDK.ShowRewardedVideo(MobMediationManager.ADZones.challengeLives, splashName.ToString());
            }
        }

        private void onAdRewardedVideoStarted(MobMediationSDK.AdType adType)
        {
            if (SplashDevMenu.isLogDebugInfo) UnityEngine.Debug.Log("NoDailyLivesMessage.onAdRewardedVideoStarted");
            // The window closes as soon as playback begins, before the reward arrives.
            CloseSplash();
            MobMediationSDK.OnAdVideoStarted -= onAdRewardedVideoStarted;
        }

        public void onAdRewardedVideoResultSuccess()
        {
            if (SplashDevMenu.isLogDebugInfo) UnityEngine.Debug.Log("NoDailyLivesMessage.onAdRewardedVideoFinished");
            // The reward is added through the cached data field, then logged as a finished
            // rewarded watch with the same count.
            data.Attempts += ChallengeData.LIFE_BUY_COUNT;

            CoreData.gameState = CoreData.GameState.startGame;

            Analytics.Instance.LogEventFinishWatchAd(splashName.ToString(), "rewarded", "daily_life", ChallengeData.LIFE_BUY_COUNT);
            MobMediationSDK.OnAdRewardedSuccess -= onAdRewardedVideoResultSuccess;
        }
    }
}
