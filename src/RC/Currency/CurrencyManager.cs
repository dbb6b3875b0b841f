/*
 * Gives static access to one Currency per type, creating each on first request in GetCurrency,
 * loading it from PlayerPrefs and caching it in a dictionary. TryBuy checks funds with CanBuy,
 * then either spends through Buy and runs the callback, or hands the request to a message box. The
 * int and type overloads wrap their values in a CurrencyItem and forward to the item versions.
 * ClearAllCurrency empties the cache, so the next GetCurrency creates and reloads a fresh
 * instance.
 */
using System;
using System.Collections.Generic;
using RC.SDK;
using RC.UI;
using UnityEngine;

namespace RC.Currency
{
	public class CurrencyManager
	{
		/// <summary>
		/// COINS use CoreDataLoader.coinsStartingBalance as the default that is read when nothing
		/// is saved. Every other type defaults to zero.
		/// </summary>
		private static Currency initializeCurrency(CurrencyType currencyType)
		{
			switch (currencyType)
			{
			case CurrencyType.COINS:
				return new Currency(CurrencyType.COINS, CoreDataLoader.coinsStartingBalance);
			case CurrencyType.CRYSTALS:
				return new Currency(CurrencyType.CRYSTALS, 0);
			default:
				return new Currency(currencyType, 0);
			}
		}

		public static Currency GetCurrency(CurrencyType currencyType)
		{
			if (!CurrencyManager.currencies.ContainsKey(currencyType))
			{
				CurrencyManager.currencies[currencyType] = CurrencyManager.initializeCurrency(currencyType);
				// Before the crystal balance loads, the current Android activity is asked for
				// getSucPayIds and the result is passed to SplashManager.AddExMoney. Any exception
				// is logged and ignored, and loading continues.
				if (currencyType == CurrencyType.CRYSTALS)
				{
					try
					{
						AndroidJavaObject @static = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
						string exMoney = @static.Call<string>("getSucPayIds", new object[0]);
						SplashManager.AddExMoney(exMoney);
					}
					catch (Exception)
					{
						Debug.Log("getSucPayIds excepiton");
					}
				}
				// Loading runs once, right after creation. Later calls return the cached instance
				// untouched.
				CurrencyManager.currencies[currencyType].LoadFromPrefs();
			}
			return CurrencyManager.currencies[currencyType];
		}

		public static void TryBuy(CurrencyItem item, CurrencyManager.REASON_OF_CHANGE reason, object sender, Action<object> onBuy, Action<object> onDiscard = null)
		{
			// A null onBuy makes the whole call do nothing, not even show the message box. On
			// success the cost is spent before onBuy receives sender.
			if (onBuy != null)
			{
				if (CurrencyManager.CanBuy(item.Money, item.CurrencyType))
				{
					CurrencyManager.Buy(item.Money, item.CurrencyType, reason);
					onBuy.Invoke(sender);
					return;
				}
				// When funds fall short, nothing is spent here. The message box receives the item,
				// reason, sender and both callbacks.
				if (MessageBox.instance != null)
				{
					MessageBox.instance.showMessageBox(item, reason, sender, onBuy, onDiscard);
				}
			}
		}

		public static bool CanBuyItem(CurrencyItem item)
		{
			// Uses the absolute amount, so a cost of -50 needs a balance of 50. GetBalance skips
			// the hash check that Balance performs.
			return CurrencyManager.GetCurrency(item.CurrencyType).GetBalance() >= Math.Abs(item.Money);
		}

		public static void BuyItem(CurrencyItem item, CurrencyManager.REASON_OF_CHANGE reason)
		{
			AudioManager.PlayFx(AudioManager.ClipNameID.Click_sold);
			CurrencyManager.GetCurrency(item.CurrencyType).SpendMoney(item.Money);
			// Logged as a negative change together with the balance left after spending.
			Analytics.Instance.LogEventBalanceChange(reason, -1 * item.Money, CurrencyManager.GetCurrency(item.CurrencyType).BalanceItem);
		}

		public static void AddMoney(CurrencyItem item, CurrencyManager.REASON_OF_CHANGE reason)
		{
			CurrencyManager.GetCurrency(item.CurrencyType).AddMoney(item.Money);
			// The reason none still changes the balance but skips the analytics event.
			if (reason != CurrencyManager.REASON_OF_CHANGE.none)
			{
				Analytics.Instance.LogEventBalanceChange(reason, item.Money, CurrencyManager.GetCurrency(item.CurrencyType).BalanceItem);
			}
		}

		public static void SetMoney(CurrencyItem item)
		{
			CurrencyManager.GetCurrency(item.CurrencyType).SetMoney(item.Money);
		}

		public static int NeedMoreMoney(CurrencyItem item)
		{
			// Example: a price of 300 against a balance of 120 gives 180, and the result is 0 when
			// the item is affordable. Reading Balance runs the hash check first.
			return Math.Max(0, item.Money - CurrencyManager.GetCurrency(item.CurrencyType).Balance);
		}

		public static void ClearAllCurrency()
		{
			CurrencyManager.currencies.Clear();
		}

		public static bool CanBuy(int money, CurrencyType currencyType)
		{
			return CurrencyManager.CanBuyItem(new CurrencyItem(money, currencyType));
		}

		public static void Buy(int money, CurrencyType currencyType, CurrencyManager.REASON_OF_CHANGE reason)
		{
			CurrencyManager.BuyItem(new CurrencyItem(money, currencyType), reason);
		}

		public static void AddMoney(int money, CurrencyType currencyType, CurrencyManager.REASON_OF_CHANGE reason)
		{
			CurrencyManager.AddMoney(new CurrencyItem(money, currencyType), reason);
		}

		public static void SetMoney(int money, CurrencyType currencyType)
		{
			CurrencyManager.SetMoney(new CurrencyItem(money, currencyType));
		}

		public static int NeedMoreMoney(int money, CurrencyType currencyType)
		{
			return CurrencyManager.NeedMoreMoney(new CurrencyItem(money, currencyType));
		}

		public static CurrencyItem ConvertMoney(CurrencyItem source, float convertionRate, CurrencyType targetCurrency)
		{
			// Only builds a new item and moves no money. The cast truncates, so 3 at a rate of 0.5
			// gives 1.
			return new CurrencyItem((int)(source.Money * convertionRate), targetCurrency);
		}

		public static void ConvertMoney(int amount, float convertionRate, CurrencyType fromCurrency, CurrencyType targetCurrency)
		{
			// The amount is capped at the source balance. The target is credited before the source
			// is debited, and both are logged as convert_currency.
			amount = Math.Min(amount, CurrencyManager.GetCurrency(fromCurrency).Balance);
			CurrencyManager.AddMoney((int)(amount * convertionRate), targetCurrency, CurrencyManager.REASON_OF_CHANGE.convert_currency);
			CurrencyManager.Buy(amount, fromCurrency, CurrencyManager.REASON_OF_CHANGE.convert_currency);
		}

		public static void ConvertAllMoney(float convertionRate, CurrencyType fromCurrency, CurrencyType targetCurrency)
		{
			CurrencyManager.ConvertMoney(CurrencyManager.GetCurrency(fromCurrency).Balance, convertionRate, fromCurrency, targetCurrency);
		}

		private static Dictionary<CurrencyType, Currency> currencies = new Dictionary<CurrencyType, Currency>();

		public static float TOKENS_TO_COINS_RATE = 100f;

		/// <summary>
		/// These values are sent to Analytics.LogEventBalanceChange. Adding members at the end
		/// keeps the numeric values of the existing ones.
		/// </summary>
		public enum REASON_OF_CHANGE
		{
			buy_location,
			buy_part,
			upgrade_part,
			buy_equipment,
			convert_currency,
			christmas_token_found,
			coupon_gift,
			game_gift,
			provide_purchase,
			level_complete_coins,
			level_drop_box,
			level_coins,
			halloween_loot_coins,
			flight_time,
			flip,
			DEV,
			buy_gift,
			buy_checkpoint,
			rewarded_video_level_end,
			roulette_get_coins,
			provide_inapp,
			buy_garage_slot,
			buy_daily_lives,
			rate_me,
			ktplay_gift,
			none,
			chest_buy,
			planet,
			challenge,
			rewarded_ads,
			gift,
			challenge_complete_crystals,
			provide_inapp_sale,
			provide_trophy,
			buy_spins,
			buy_ticket,
			level_up,
			lottery
		}
	}
}
