/*
 * Pairs an amount with a CurrencyType as a serializable value used for prices and balance
 * snapshots. It formats through TextFormatter, converts to a CurrencyConfigItem, and compares
 * equal when both fields match.
 */
using System;
using RC.DataItem.ConfigDataPacket;
using UnityEngine;

namespace RC.Currency
{
	[Serializable]
	public class CurrencyItem
	{
		public override string ToString()
		{
			return this.FormattedValue;
		}

		public string FormattedValue
		{
			get
			{
				return TextFormatter.FormatCurrency(this.Money, this.CurrencyType);
			}
		}

		public string FormattedType
		{
			get
			{
				return TextFormatter.FormatType(this.CurrencyType);
			}
		}

		/// <summary>
		/// Returns the crystals needed to pay for this item. Coins are rounded up by
		/// COINS_PER_CRYSTAL, crystals return this same instance, and any other type returns null.
		/// When given, resultOfConversion receives what those crystals cover: for example, 300
		/// coins needs 3 crystals and writes 375 coins.
		/// </summary>
		public CurrencyItem NeedCrystalsForConversion(CurrencyItem resultOfConversion = null)
		{
			if (this.CurrencyType != CurrencyType.COINS)
			{
				if (this.CurrencyType == CurrencyType.CRYSTALS)
				{
					if (resultOfConversion != null)
					{
						resultOfConversion.Money = this.Money;
						resultOfConversion.CurrencyType = CurrencyType.CRYSTALS;
					}
					return this;
				}
				if (resultOfConversion != null)
				{
					resultOfConversion = null;
				}
				return null;
			}
			else
			{
				int crystals = (int)Mathf.Ceil((float)this.Money / CurrencyItem.COINS_PER_CRYSTAL);
				if (resultOfConversion != null)
				{
					resultOfConversion.Money = crystals * CurrencyItem.COINS_PER_CRYSTAL;
					resultOfConversion.CurrencyType = CurrencyType.COINS;
				}
				return new CurrencyItem(crystals, CurrencyType.CRYSTALS);
			}
		}

		public CurrencyItem(int money, CurrencyType currencyType)
		{
			this.Money = money;
			this.CurrencyType = currencyType;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is CurrencyItem))
			{
				return false;
			}
			CurrencyItem currencyItem = obj as CurrencyItem;
			return this.Money == currencyItem.Money && this.CurrencyType == currencyItem.CurrencyType;
		}

		public override int GetHashCode()
		{
			// Items of different types whose amounts offset their enum values share a hash code,
			// and Equals separates them.
			return this.Money + (int)this.CurrencyType;
		}

		public CurrencyConfigItem ToCurrencyConfigItem()
		{
			return new CurrencyConfigItem
			{
				count = this.Money,
				type = this.CurrencyType
			};
		}

		/// <summary>
		/// This field is public static and not readonly, so a change at run time affects every
		/// later conversion.
		/// </summary>
		public static int COINS_PER_CRYSTAL = 125;

		[SerializeField]
		public int Money;

		[SerializeField]
		public CurrencyType CurrencyType;
	}
}
