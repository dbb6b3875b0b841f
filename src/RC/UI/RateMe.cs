/*
 * A short rating survey. On open it asks whether the player likes the game, with Great and Need
 * Improvements buttons. Great switches to a review step and Need Improvements to a feedback step.
 * Each step clears and rewires btn_I_Do and btn_I_dont_mind. Every answer sets
 * CoreData.MainData.CountOfRacing to -1. The feedback path also grants 250 coins and opens a
 * Helpshift conversation. The CloseSplash override counts every close.
 */
using RC;
using RC.Currency;
using RC.SDK;
using UnityEngine;


namespace RC.UI
{
    public class RateMe : BaseWindow
    {
        [SerializeField]
        private SimpleBtn btn_I_Do;
        [SerializeField]
        private SimpleBtn btn_I_dont_mind;
        [SerializeField]
        private SimpleBtn btn_Great;
        [SerializeField]
        private SimpleBtn btn_NeedImprovements;
        [SerializeField]
        private tk2dTextMesh messageTextCaption;
        [SerializeField]
        private tk2dTextMesh messageText;
        /// <summary>
        /// Filled by the first instance's Awake; later instances leave it unchanged.
        /// </summary>
        private static RateMe instanceCache;

        private RateMe()
        {

        }

        public static RateMe instance
        {
            get
            {
                return instanceCache;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Only the first Awake fills the cache, but every instance starts hidden.
            if (instanceCache == null)
            {
                instanceCache = gameObject.GetComponent<RateMe>();
            }
            gameObject.SetActive(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Only the first-step buttons are wired here. The other two get handlers when the
            // content switches.
            btn_Great.OnButtonClick += clickBtn_GreatAction;
            btn_NeedImprovements.OnButtonClick += clickBtn_NeedImprovementsAction;

            // Each open resets the window to the first question, whichever step it was closed on.
            SetLikeTheGameContent();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            btn_Great.OnButtonClick -= clickBtn_GreatAction;
            btn_NeedImprovements.OnButtonClick -= clickBtn_NeedImprovementsAction;
            // UnsubscribeAll drops whatever the review or feedback step attached, so the next open
            // starts with those buttons unwired.
            btn_I_Do.UnsubscribeAll();
            btn_I_dont_mind.UnsubscribeAll();
        }

        /// <summary>
        /// Overridden with an empty body, so nothing runs here for this window.
        /// </summary>
        protected override void menuUIItemClick()
        {
        }

        /// <summary>
        /// Every close, including the ones from dontRateAction, rateAppAction and OpenHelpShift, adds
        /// one to CountOfClosingRateMeSplash.
        /// </summary>
        public override void CloseSplash()
        {
            base.CloseSplash();

            CoreData.MainData.CountOfClosingRateMeSplash++;
        }

        private void dontRateAction(object sender)
        {
            CloseSplash();
            // CountOfRacing is set to -1 after closing, and the same value is used on each answer
            // path.
            CoreData.MainData.CountOfRacing = -1;
        }

        private void rateAppAction(object sender)
        {
            closeWindowAction(sender);
            CoreData.MainData.CountOfRacing = -1;

            // The store rating page opens after the window is asked to close.
            Application.OpenURL(URLPresets.GooglePlay_Rate_RoverCraft);
        }

        private void clickBtn_NeedImprovementsAction(object sender)
        {
            SetFeedBackContent();
        }

        private void clickBtn_GreatAction(object sender)
        {
            SetReviewContent();
        }

		#region DisplayingData
        public void showRateMeBox()
        {
        }

        private void SetLikeTheGameContent()
        {
            messageTextCaption.text = TextPresets.Get(TextPresets.Like_the_game);
            messageText.text = TextPresets.Get(TextPresets.Please_give_easy_answer);
            btn_NeedImprovements.gameObject.SetActive(true);
            btn_Great.gameObject.SetActive(true);
            // These two buttons stay hidden until Great or Need Improvements is pressed.
            btn_I_Do.gameObject.SetActive(false);
            btn_I_dont_mind.gameObject.SetActive(false);
        }

        private void SetReviewContent()
        {
            messageTextCaption.text = TextPresets.Get(TextPresets.Review);
            messageText.text = TextPresets.Get(TextPresets.Do_you_mind_writing_review_GooglePlay);
            btn_NeedImprovements.gameObject.SetActive(false);
            btn_Great.gameObject.SetActive(false);
            btn_I_Do.gameObject.SetActive(true);
            btn_I_dont_mind.gameObject.SetActive(true);
            // Clearing first keeps a repeat switch from stacking handlers on the same button.
            btn_I_Do.UnsubscribeAll();
            btn_I_dont_mind.UnsubscribeAll();
            // In this step btn_I_dont_mind opens the store rating page, and btn_I_Do closes
            // without rating.
            btn_I_dont_mind.OnButtonClick += rateAppAction;
            btn_I_Do.OnButtonClick += dontRateAction;
        }

        private void SetFeedBackContent()
        {
            messageTextCaption.text = TextPresets.Get(TextPresets.Feedback);
            messageText.text = TextPresets.Get(TextPresets.Do_you_mind_writing_a_short_feedback);
            btn_NeedImprovements.gameObject.SetActive(false);
            btn_Great.gameObject.SetActive(false);
            btn_I_Do.gameObject.SetActive(true);
            btn_I_dont_mind.gameObject.SetActive(true);
            btn_I_Do.UnsubscribeAll();
            btn_I_dont_mind.UnsubscribeAll();
            // In this step btn_I_dont_mind opens the feedback conversation, and btn_I_Do again
            // closes without it.
            btn_I_dont_mind.OnButtonClick += OpenHelpShift;
            btn_I_Do.OnButtonClick += dontRateAction;
        }


        private void OpenHelpShift(object sender)
        {
            // The coins are added before the conversation opens and before the window closes.
            AddMoneyToPlayer();
            HelpshiftSDK.ShowConversation();
            CloseSplash();
            CoreData.MainData.CountOfRacing = -1;
        }

        private void AddMoneyToPlayer()
        {
            // A fixed grant of 250 coins, recorded with the rate_me reason.
            CurrencyManager.AddMoney(new RC.Currency.CurrencyItem(250, RC.Currency.CurrencyType.COINS),
                                     RC.Currency.CurrencyManager.REASON_OF_CHANGE.rate_me);
        }
		#endregion
    }
}
