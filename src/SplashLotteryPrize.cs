/*
 * Shows a lottery prize using the same queue-of-gifts pattern, with its own Gift class. UpdateView
 * hides the coin text and the icon first, then shows what each prize type needs. Part prizes look
 * up the part's menu icon. OK grants the current prize, then clears the whole queue, so nextGift
 * finds nothing and the window closes after one prize. Granting a prize with no callback also logs
 * ticket use to Analytics when an instance exists, plus a balance change for currency prizes.
 */
using RC;
using RC.Currency;
using RC.DataItem;
using RC.RoverPart;
using RC.SDK;
using RC2;
using System;
using System.Collections.Generic;
using RC.UI;
using UnityEngine;

public class SplashLotteryPrize : SplashBase
{
    #region Parent
    protected override void Awake()
    {

        gameObject.SetActive(false);
    }

    protected override void OnEnable()
    {
        okBtn.OnButtonClick += okBtnClick;

        // findGift removes entries as it searches, so None prizes skipped here are gone for good.
        if (!findGift())
        {
            Debug.LogWarning("SplashLoteryPrize.OnEnable (4284ea) : giftType : None");
            CloseSplash();
            return;
        }

        UpdateView();
    }

    protected override void OnDisable()
    {
        okBtn.OnButtonClick -= okBtnClick;

        // Only the current prize is dropped here; the queue is emptied by okBtnClick instead.
        currentGift = null;
    }
    #endregion

    #region Display Gift

    private void UpdateView()
    {

        if (currentGift == null)
        {
            CloseSplash();
            return;
        }

        // Both optional widgets are hidden first, so each case turns on only the ones it needs.
        lotteryCoinsTextMesh.gameObject.SetActive(false);
        partIcon.gameObject.SetActive(false);

        switch (currentGift.type)
        {
            case Type.Currency:
                countText.gameObject.SetActive(true);
                lotteryCoinsTextMesh.gameObject.SetActive(true);
                // The amount is formatted for the prize's currency type.
                lotteryCoinsTextMesh.setText(TextFormatter.FormatCurrency(currentGift.money, currentGift.currency));
				// The sprite is set, but partIcon stays inactive in this branch.
				partIcon.SetSprite(currentGift.spriteId);
                break;
            case Type.Equipment:
                partIcon.gameObject.SetActive(true);
                countText.gameObject.SetActive(false);
                partIcon.SetSprite(currentGift.spriteId);
                break;
            case Type.Part:
                partIcon.gameObject.SetActive(true);
                countText.gameObject.SetActive(false);
                // For parts, spriteId is not shown directly. It is cast to PartType and mapped to
                // that part's menu icon.
                RC.CoreDataShop.PartType part = (RC.CoreDataShop.PartType)(currentGift.spriteId);
                // If the part is missing, the icon keeps whatever sprite it last had.
                if (CoreDataShop.AllParts.ContainsKey(part))
                {
                    partIcon.SetSprite(CoreDataShop.AllParts[part].IconForMenuID);
                }
                break;
            default:
                CloseSplash();
                return;
        }


        // The title is scaled to fit titleTextWidth.
        RC2Utill.SetTextWithScaling(titleText, titleTextWidth, currentGift.text);
    }
    #endregion

    #region Gift
    /// <summary>
    /// Chainable, like AddFirst and AddLast, so a queue can be built in one expression.
    /// </summary>
    public SplashLotteryPrize Clear()
    {
        allGifts.Clear();
        return this;
    }

    public SplashLotteryPrize AddFirst(Gift gift)
    {
        allGifts.AddFirst(gift);
        return this;
    }

    public SplashLotteryPrize AddLast(Gift gift)
    {
        allGifts.AddLast(gift);
        return this;
    }

    SplashLotteryPrize nextGift()
    {
        if (findGift())
        {
            tweenManager.Close();
            // The handler is added after Close is called, and it removes itself when it runs.
            tweenManager.OnComplete += onCompleteAction;
        }
        else
        {
            CloseSplash();
        }
        return this;
    }

    private bool findGift()
    {
        if (allGifts.Count == 0)
        {
            return false;
        }
        // For example, [None, Currency] drops None and returns Currency. [None] leaves None as
        // current, which is then nulled, and returns false.
        do
        {
            currentGift = allGifts.First.Value;
            allGifts.RemoveFirst();
        } while (currentGift.type == Type.None && allGifts.Count > 0);
        if (currentGift.type == Type.None)
        {
            currentGift = null;
            return false;
        }
        return true;
    }
    #endregion

    #region Actions
    private void okBtnClick(object sender)
    {
        if (currentGift != null)
        {
            currentGift.PressOk();
            // Emptying the queue means the nextGift call below always closes the window. Any
            // prizes queued after the first are discarded, not shown.
            Clear();
            currentGift = null;
        }
        nextGift();
    }

    private void onCompleteAction()
    {
        // Removed first so a later nextGift can add it again without it running twice.
        tweenManager.OnComplete -= onCompleteAction;

        UpdateView();

        tweenManager.Open();
    }
    #endregion

    #region GiftClass
    public enum Type
    {
        None,
        Part,
        Equipment,
        Currency
    }

    public class Gift
    {
        public int spriteId;
        public int money;
        public RC.Currency.CurrencyType currency;
        public Action<Gift> onPressOk;
        public string text;

        public readonly Type type;

        public Gift(int spriteId, string text, RC.Currency.CurrencyType currency, int money, Action<Gift> onPressOk)
        {
            type = Type.Currency;
            this.spriteId = spriteId;
            this.currency = currency;
            this.money = money;
            this.text = text;
            this.onPressOk = onPressOk;
        }

        public Gift(int spriteId, Action<Gift> onPressOk)
        {
            // Ids found in neither table keep type None and the text for the key "Error".
            string localizationCodeName = "Error";
            type = Type.None;
            this.spriteId = spriteId;

            // Equipment is checked first, so an id found in both tables becomes Equipment.
            if (CoreDataShop.AllEquipComplect.ContainsKey(spriteId))
            {
                type = Type.Equipment;
                EquipComplect equip = CoreDataShop.AllEquipComplect[spriteId];
                localizationCodeName = equip.LocalizationCodeName;
            }
            else if (CoreDataShop.AllParts.ContainsKey((CoreDataShop.PartType)spriteId))
            {
                type = Type.Part;
                RC.DataItem.PartData part = CoreDataShop.AllParts[(CoreDataShop.PartType)spriteId];
                localizationCodeName = part.LocalizationCodeName;
            }

            text = TextPresets.Get(localizationCodeName);
            this.onPressOk = onPressOk;
        }
        public void GiveGift()
        {
            this.AddGiftToPlayer();
        }
        public void PressOk()
        {
            // A callback replaces the default grant and its analytics. It must call GiveGift for
            // either to happen.
            if (onPressOk == null)
            {
                GiveGift();
            }
            else
            {
                onPressOk(this);
            }
        }
        #region Grant receipt and pass to house

        private void AddGiftToPlayer()
        {
            switch (type)
            {
                case Type.Part:
                    GamePartData.AddNewPart((CoreDataShop.PartType)spriteId);
                    // With no Analytics instance the logging is skipped, but the part is still
                    // added.
                    if (Analytics.Instance != null)
                    {
                        Analytics.Instance.LogEventUseTiket(spriteId.ToString(), 1);
                    }
                    break;
                case Type.Equipment:
                    CoreDataShop.PurchaseEquipment(spriteId);
                    if (Analytics.Instance != null)
                    {
                        Analytics.Instance.LogEventUseTiket(spriteId.ToString(), 1);
                    }
                    break;
                case Type.Currency:
                    CurrencyManager.GetCurrency(currency).AddMoney(money);
                    if (Analytics.Instance != null)
                    {
			            // The balance item is read after AddMoney, so the logged balance already
			            // includes the prize.
			            Analytics.Instance.LogEventBalanceChange(CurrencyManager.REASON_OF_CHANGE.lottery, money, CurrencyManager.GetCurrency(currency).BalanceItem);
                        // For currency prizes the ticket event uses the currency name and the
                        // amount instead of an id and 1.
                        Analytics.Instance.LogEventUseTiket(currency.ToString(), money);
                    }
                    break;
            }
        }
        #endregion
    }
    #endregion

    #region Data
    [SerializeField]
    public ShadowTextMesh titleText;
    [SerializeField]
    public float titleTextWidth;
    [SerializeField]
    public tk2dBaseSprite partIcon;
    [SerializeField]
    public SimpleBtn okBtn;
    [SerializeField]
    public ShadowTextMesh countText;

    [Header("Coins")]
    [SerializeField]
    public ShadowTextMesh lotteryCoinsTextMesh;

    private Gift currentGift;

    /// <summary>
    /// The pending prizes. The front entry is removed when it becomes the current prize.
    /// </summary>
    private LinkedList<Gift> allGifts = new LinkedList<Gift>();
    #endregion
}
