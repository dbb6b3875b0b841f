/*
 * A pop-up for a finished trophy task. ShowNotificationBox fills in the trophy name, the quoted
 * task description and a completed label, grants the task's experience, then opens the window.
 */
using RC;
using RC.DataItem;
using RC.SDK;
using UnityEngine;


namespace RC.UI
{
    public class TrophyTskNotification : BaseWindow
    {
        [SerializeField]
        private tk2dTextMesh messageTitle;
        [SerializeField]
        private tk2dTextMesh messageText;
        [SerializeField]
        private tk2dTextMesh completedText;

        public TrophyTskNotification()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            gameObject.SetActive(false);
        }

        public void ShowNotificationBox(TrophyData trophyData, BaseTrophyTask trophyTask)
        {
			messageTitle.text = TextPresets.Get(trophyData.LocalizationCodeName);
            messageTitle.Commit();

            // The formatted description is wrapped in double quotes.
            messageText.text = TextPresets.GetFormat("\"{0}\"", trophyTask.LocalizationCodeDescription);
            messageText.Commit();

            completedText.text = TextPresets.Get(TextPresets.TASK_COMPLETED);
            completedText.Commit();

            // Experience is granted on every call, before the window opens, so showing the same
            // task twice grants it twice.
            ExperienceManager.AddExperience(trophyTask.Experience, ExperienceManager.REASON_OF_CHANGE.trophy.ToString());

            OpenSplash();
        }


        /// <summary>
        /// Without a SplashController the window is just deactivated.
        /// </summary>
        public override void CloseSplash()
        {
            if (SplashController.Instance != null)
                SplashController.Instance.CloseSplash(splashName);
            else
                gameObject.SetActive(false);

        }
    }
}
