/*
 * An offer window that sells the crystal sack purchase, labelled as removing ads. It shows the
 * store price and the total crystals, counting the sale bonus. The first instance to wake becomes
 * a hidden template. Instantiate clones that template under a parent and activates the clone.
 * While enabled, the window refreshes its text when shop prices load and closes when the store
 * sends its callback event.
 */
using RC;
using RC.DataItem.Purchase;
using RC.SDK;
using UnityEngine;

namespace RC.UI
{
    public class StopADSOffer : BaseWindow
    {
        [SerializeField]
        private SimpleBtn btnBuy;
        [SerializeField]
        private tk2dTextMesh btnText;
        [SerializeField]
        private tk2dTextMesh annotationText;
        [SerializeField]
        private ShadowTextMesh titleText;
        [SerializeField]
        private tk2dBaseSprite titleIcon;

        /// <summary>
        /// The template instance, set by the first Awake and used as the source for Instantiate.
        /// </summary>
        private static StopADSOffer instanceCache;
        private StopADSOffer()
        {

        }

        public static StopADSOffer instance
        {
            get { return instanceCache; }
        }

		public static StopADSOffer Instantiate(Vector3 localPosition, Transform parentTransform = null)
		{
			// Returns null until some instance has run Awake.
			if (instanceCache != null)
			{
				StopADSOffer window = GameObject.Instantiate<StopADSOffer>(instanceCache);
				// The clone is parented and placed before activation, so OnEnable runs with it
				// already in position.
				window.transform.parent = parentTransform;
				window.transform.localPosition = localPosition;
				window.gameObject.SetActive(true);
				return window;
			}

			return null;
		}




        protected override void Awake()
        {
            base.Awake();
            if (instanceCache == null)
            {
                instanceCache = gameObject.GetComponent<StopADSOffer>();
                // Only the template hides itself. Clones made later find the cache set and stay
                // active.
                gameObject.SetActive(false);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The text is filled before the events are wired, so the window shows current values
            // as soon as it appears.
            updatePlaneTextAndPrice();


            btnBuy.OnButtonClick += buyAction;
            CoreDataShop.PurchasesWasUpdated += purchasesWasUpdatedAction;
            // Prices may arrive after the window opens; this event redraws the button price.
            NativeSDK.ShopPriceWasLoaded += shopPriceWasLoadedAction;
            NativeSDK.StoreSendCallbackEvent += storeSendCallbackEvent;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            btnBuy.OnButtonClick -= buyAction;
            CoreDataShop.PurchasesWasUpdated -= purchasesWasUpdatedAction;
            NativeSDK.ShopPriceWasLoaded -= shopPriceWasLoadedAction;
            NativeSDK.StoreSendCallbackEvent -= storeSendCallbackEvent;
        }

        private void buyAction(object sender)
        {
            // Starts the crystal sack purchase. The window closes only when storeSendCallbackEvent
            // fires.
            CoreDataShop.Purchases[CoreDataShop.PurchaseType.CRYSTAL_SACK].PurchaseAction();
        }

        private void purchasesWasUpdatedAction()
        {
        }

        private void shopPriceWasLoadedAction()
        {
            updatePlaneTextAndPrice();
        }

        private void storeSendCallbackEvent()
        {
            CloseSplash();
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

        protected override void menuUIItemClick()
        {
        }

        #region DisplayingData
        private void updatePlaneTextAndPrice()
        {
            if (CoreDataShop.Purchases.ContainsKey(CoreDataShop.PurchaseType.CRYSTAL_SACK))
            {
                // The cast gives null for another purchase info type, and then the price and title
                // keep their old text.
                CurrencyPurchaseInfo crystalSackPurchase = CoreDataShop.Purchases[CoreDataShop.PurchaseType.CRYSTAL_SACK] as CurrencyPurchaseInfo;
                if (crystalSackPurchase != null)
                {
                    string price = NativeStore.Instance.GetFormattedPriceByProductID(crystalSackPurchase.ProductID);
                    btnText.text = price;

                    // The title counts base and sale crystals together. For example, 100 base and
                    // 20 sale shows 120, then the crystals text, then " +".
                    int summaryMoney = crystalSackPurchase.GameCurrency.Money + crystalSackPurchase.GameCurrencySale.Money;
                    titleText.setText(summaryMoney + TextPresets.CRYSTALS + " +");
                    // The icon is placed again after each title change because the text width may
                    // differ.
                    RC2.RC2Utill.PositionIconAndText(titleIcon, titleText.MainMesh, RC2.RC2Utill.Anchor.Middle, 0.1f, true);
                }
            }

            // Set whether or not the purchase was found.
            annotationText.text = TextPresets.Get(TextPresets.Ads_will_be_removed);
        }
        #endregion
    }
}
