using System.Collections;
using RC.Currency;
using RC.SDK;
using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// Level-end splash. On opening it asks a LevelEndedConfiguration for the failed run's ad offer and
    /// shows its ad button only when there is one. When it shows the checkpoint screen and a checkpoint
    /// was taken, it runs that screen's countdown and hides the screen once the countdown ends, so the
    /// offer ends with it.
    /// </summary>
    public class SplashLevelEnded : BaseWindow
    {
        [SerializeField]
        private CheckpointLevelEnd checkpointLevelEnd;

        [SerializeField]
        private SimpleBtn adButton;

        private LevelEndedConfiguration configuration;

        protected override void OnEnable()
        {
            base.OnEnable();
            configuration = new LevelEndedConfiguration();
            configuration.AdsForRefuelOrCoins(CoreData.gameState, CoreData.GetVideoViewBonus(CurrencyType.COINS));
            adButton.gameObject.SetActive(configuration.enableAdButton);
            if (configuration.enableAdButton)
            {
                adButton.SetText(configuration.adButtonText, 1f);
            }
            adButton.OnButtonClick += adButtonClick;

            if (checkpointLevelEnd != null && CheckPoint.LastTakenCheckpoint != null)
            {
                StartCoroutine(checkpointCountdown());
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            adButton.OnButtonClick -= adButtonClick;
        }

        /// <summary>
        /// Waits a frame, so the checkpoint screen has read its checkpoint in its own OnEnable.
        /// </summary>
        private IEnumerator checkpointCountdown()
        {
            yield return null;
            if (checkpointLevelEnd.gameObject.activeInHierarchy)
            {
                yield return checkpointLevelEnd.CountdownAnimation();
                checkpointLevelEnd.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the offer's video; the handler removes itself when the reward arrives.
        /// </summary>
        private void adButtonClick(object sender)
        {
            if (SplashDevMenu.isLogDebugInfo) Debug.Log("SplashLevelEnded.adButtonClick : ShowAd " + configuration.adZone);
            MobMediationSDK.OnAdRewardedSuccess += onAdRewardedVideoResultSuccess;
            MobMediationSDK.ShowRewardedVideo(configuration.adZone, splashName.ToString());
        }

        private void onAdRewardedVideoResultSuccess()
        {
            MobMediationSDK.OnAdRewardedSuccess -= onAdRewardedVideoResultSuccess;
            configuration.onAdRewardedVideoResultSuccess();
        }

        public enum HeaderType
        {
            pilotDown
        }
    }
}
