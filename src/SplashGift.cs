/*
 * Shows queued gifts one at a time. Callers fill the linked list with the chainable Clear,
 * AddFirst and AddLast, then enable the window. OnEnable takes the first gift whose type is not
 * None, or closes when there is none. Each OK press grants the current gift through PressOk. If
 * another gift remains, a close tween plays, and when it completes the view is refreshed and
 * reopened; otherwise the window closes.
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

public class SplashGift : SplashBase
{
	#region Parent
	protected override void Awake ()
	{

		gameObject.SetActive (false);
	}

	protected override void OnEnable ()
	{
		okBtn.OnButtonClick += okBtnClick;

		// findGift removes entries from the queue as it searches, so None gifts skipped here are
		// gone for good.
		if (!findGift ()) {
			Debug.LogWarning ("SplashGift.OnEnable (4284ea) : giftType : None");
			CloseSplash ();
			return;
		}

		UpdateView ();
	}

	protected override void OnDisable ()
	{
		okBtn.OnButtonClick -= okBtnClick;

		// Only the current gift is dropped; any gifts still queued wait for the next open.
		currentGift = null;
	}
	#endregion

	#region Display Gift

	private void UpdateView ()
	{

		if (currentGift == null) {
			CloseSplash ();
			return;
		}
		switch (currentGift.type) {
		case Type.Currency:
			countText.gameObject.SetActive (true);
			countText.setText (currentGift.money.ToString ());
			break;
		case Type.Part:
		case Type.Equipment:
			countText.gameObject.SetActive (false);
			break;
		default:
			CloseSplash ();
			return;
		}

		// spriteId is passed straight to the icon for every gift type.
		partIcon.SetSprite (currentGift.spriteId);

		// The title is scaled to fit titleTextWidth.
		RC2Utill.SetTextWithScaling (titleText, titleTextWidth, currentGift.text);
	}
	#endregion

	#region Gift
	public SplashGift Clear ()
	{
		allGifts.Clear ();
		return this;
	}

	public SplashGift AddFirst (Gift gift)
	{
		allGifts.AddFirst (gift);
		return this;
	}

	public SplashGift AddLast (Gift gift)
	{
		allGifts.AddLast (gift);
		return this;
	}

	SplashGift nextGift ()
	{
		if (findGift ()) {
			tweenManager.Close ();
			// The handler is added after Close is called, and it removes itself when it runs.
			tweenManager.OnComplete += onCompleteAction;
		} else {
			CloseSplash ();
		}
		return this;
	}

	private bool findGift ()
	{
		if (allGifts.Count == 0) {
			return false;
		}
		// For example, a queue of [None, None, Part] drops both None entries and returns true with
		// Part. A queue of [None] leaves None as current, which is then nulled, and returns false.
		do {
			currentGift = allGifts.First.Value;
			allGifts.RemoveFirst ();
		} while (currentGift.type == Type.None && allGifts.Count > 0);
		if (currentGift.type == Type.None) {
			currentGift = null;
			return false;
		}
		return true;
	}
	#endregion

	#region Actions
	private void okBtnClick (object sender)
	{
		if (currentGift != null) {
			// With no current gift the click still moves on to the next one.
			currentGift.PressOk ();
		}
		nextGift ();
	}

	private void onCompleteAction ()
	{
		tweenManager.OnComplete -= onCompleteAction;

		UpdateView ();

		tweenManager.Open ();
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

		public Gift (int spriteId, string text, RC.Currency.CurrencyType currency, int money, Action<Gift> onPressOk)
		{
			type = Type.Currency;
			this.spriteId = spriteId;
			this.currency = currency;
			this.money = money;
			this.text = text;
			this.onPressOk = onPressOk;
		}

		public Gift (int spriteId, Action<Gift> onPressOk)
		{
			// Ids found in neither table keep type None and the text for the key "Error"; findGift
			// skips such gifts.
			string localizationCodeName = "Error";
			type = Type.None;
			this.spriteId = spriteId;

			// Equipment is checked first, so an id found in both tables becomes Equipment.
			if (CoreDataShop.AllEquipComplect.ContainsKey (spriteId)) {
				type = Type.Equipment;
				EquipComplect equip = CoreDataShop.AllEquipComplect [spriteId];
				localizationCodeName = equip.LocalizationCodeName;
			} else if (CoreDataShop.AllParts.ContainsKey ((CoreDataShop.PartType)spriteId)) {
				type = Type.Part;
				RC.DataItem.PartData part = CoreDataShop.AllParts [(CoreDataShop.PartType)spriteId];
				localizationCodeName = part.LocalizationCodeName;
			}

			text = TextPresets.Get (localizationCodeName);
			this.onPressOk = onPressOk;
		}
        public void GiveGift()
        {
            this.AddGiftToPlayer();
        }
		public void PressOk ()
		{
			// A callback replaces the default grant. It must call GiveGift itself if the gift
			// should be added.
			if (onPressOk == null) {
                GiveGift();
			} else {
				onPressOk (this);
			}
		}
		#region Grant receipt and pass to house
		
		private void AddGiftToPlayer ()
		{
			// A None gift adds nothing.
			switch (type) {
			case Type.Part:
				GamePartData.AddNewPart ((CoreDataShop.PartType)spriteId);
				break;
			case Type.Equipment:
				CoreDataShop.PurchaseEquipment (spriteId);
				break;
			case Type.Currency:
				CurrencyManager.GetCurrency (currency).AddMoney (money);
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

	private Gift currentGift;

	/// <summary>
	/// The pending gifts. The front entry is removed when it becomes the current gift.
	/// </summary>
	private LinkedList<Gift> allGifts = new LinkedList<Gift> ();
	#endregion
}
