using System.Collections;
using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// Level-end splash. When it shows the checkpoint screen and a checkpoint was taken, it runs that
    /// screen's countdown and hides the screen once the countdown ends, so the offer ends with it.
    /// </summary>
    public class SplashLevelEnded : BaseWindow
    {
        [SerializeField]
        private CheckpointLevelEnd checkpointLevelEnd;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (checkpointLevelEnd != null && CheckPoint.LastTakenCheckpoint != null)
            {
                StartCoroutine(checkpointCountdown());
            }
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

        public enum HeaderType
        {
            pilotDown
        }
    }
}
