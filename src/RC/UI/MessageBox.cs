using System;
using RC.Currency;
using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// The "not enough money" window: shows how much of a price is missing and what the buy button
    /// pays for it (coins are made up by converting crystals; missing crystals are bought in the
    /// store). It ends in onBuy once the item is paid, or in onDiscard when closed.
    /// </summary>
    public class MessageBox : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh missingText;
        [SerializeField]
        private tk2dTextMesh priceText;
        [SerializeField]
        private SimpleBtn btnBuy;
        [SerializeField]
        private SimpleBtn btnClose;

        private static MessageBox instanceCache;

        private CurrencyItem item;
        private CurrencyManager.REASON_OF_CHANGE reason;
        private object sender;
        private Action<object> onBuy;
        private Action<object> onDiscard;

        public static MessageBox instance
        {
            get { return instanceCache; }
        }

        private void Awake()
        {
            instanceCache = this;
            gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            btnBuy.OnButtonClick += buyAction;
            btnClose.OnButtonClick += closeAction;
            CoreDataShop.PurchasesWasUpdated += updateView;
        }

        private void OnDisable()
        {
            btnBuy.OnButtonClick -= buyAction;
            btnClose.OnButtonClick -= closeAction;
            CoreDataShop.PurchasesWasUpdated -= updateView;
        }

        public void showMessageBox(CurrencyItem item, CurrencyManager.REASON_OF_CHANGE reason, object sender, Action<object> onBuy, Action<object> onDiscard)
        {
            this.item = item;
            this.reason = reason;
            this.sender = sender;
            this.onBuy = onBuy;
            this.onDiscard = onDiscard;
            gameObject.SetActive(true);
            updateView();
        }

        private CurrencyItem missing()
        {
            return new CurrencyItem(CurrencyManager.NeedMoreMoney(item), item.CurrencyType);
        }

        /// <summary> The crystals that pay the missing part: for coins at the conversion rate, for crystals the missing crystals. </summary>
        private CurrencyItem missingInCrystals()
        {
            return missing().NeedCrystalsForConversion();
        }

        private void updateView()
        {
            missingText.text = missing().FormattedValue;
            missingText.Commit();
            priceText.text = missingInCrystals().FormattedValue;
            priceText.Commit();
        }

        private void buyAction(object button)
        {
            CurrencyItem crystals = missingInCrystals();
            if (item.CurrencyType == CurrencyType.COINS && CurrencyManager.CanBuyItem(crystals))
            {
                CurrencyManager.ConvertMoney(crystals.Money, CurrencyItem.COINS_PER_CRYSTAL, CurrencyType.CRYSTALS, CurrencyType.COINS);
            }
            if (CurrencyManager.CanBuyItem(item))
            {
                gameObject.SetActive(false);
                CurrencyManager.TryBuy(item, reason, sender, onBuy, onDiscard);
                return;
            }
            // Not enough crystals either: the store's crystal sack; the view follows once it is paid.
            CoreDataShop.Purchases[CoreDataShop.PurchaseType.CRYSTAL_SACK].PurchaseAction();
        }

        private void closeAction(object button)
        {
            gameObject.SetActive(false);
            if (onDiscard != null)
                onDiscard(sender);
        }
    }
}
