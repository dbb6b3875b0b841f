/*
 * Keeps one currency's balance in memory, guarded by a hash of the type name and the amount that
 * CoreDataProtection computes. Every change goes through SetBalance, which clamps the amount,
 * refreshes the hash, writes PlayerPrefs with check data and raises onBalanceChange. LoadFromPrefs
 * reads the saved amount, with DefaultMoney as the fallback when none is stored, and passes it to
 * SetBalance. Until then the fields hold zero.
 */
using System;
using RC.DataItem.ConfigDataPacket;
using RC.UI;
using UnityEngine;

namespace RC.Currency
{
	public class Currency
	{
		internal Currency(CurrencyType currencyType, int defaultMoney = 0)
		{
			this.defaultMoney = defaultMoney;
			this.CurrencyType = currencyType;
		}

		public int Balance
		{
			get
			{
				// If the stored hash no longer matches one recomputed from the current value, the
				// balance is forced to zero. GetBalance and FormattedValue skip this check and
				// return the raw field.
				int hash = CoreDataProtection.CalculateHash(this.CurrencyType.ToString(), this.balance.ToString());
				if (this.balanceHash != hash)
				{
					this.SetBalance(0);
				}
				return this.GetBalance();
			}
			set
			{
				if (value != this.GetBalance())
				{
					this.SetBalance(value);
				}
			}
		}

		public CurrencyItem BalanceItem
		{
			get
			{
				return new CurrencyItem(this.Balance, this.CurrencyType);
			}
		}

		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			private set
			{
				// onEnableChanged fires only when the flag actually flips, so repeated Enable or
				// Disable calls are silent.
				if (this.enabled != value)
				{
					this.enabled = value;
					this.onEnableChanged();
				}
			}
		}

		public int DefaultMoney
		{
			get
			{
				return this.defaultMoney;
			}
		}

		public string FormattedValue
		{
			get
			{
				return TextFormatter.FormatCurrency(this.GetBalance(), this.CurrencyType);
			}
		}

		public int GetBalance()
		{
			return this.balance;
		}

		public void SetBalance(int balance)
		{
			if (this.balance != balance)
			{
				// Negative results are clamped, so SpendMoney(50) on a balance of 30 leaves 0
				// rather than -20. The test above compares the unclamped argument, so a negative
				// request on a zero balance still reaches this block.
				this.balance = Math.Max(balance, 0);
				// Hashing the clamped value keeps the hash in step with what the Balance getter
				// recomputes.
				this.balanceHash = CoreDataProtection.CalculateHash(this.CurrencyType.ToString(), this.balance.ToString());
				this.SaveToPrefs();
				if (this.onBalanceChange != null)
				{
					this.onBalanceChange();
				}
			}
		}

		public void AddMoney(int money)
		{
			this.SetBalance(this.GetBalance() + money);
		}

		public void SetMoney(int money)
		{
			this.SetBalance(money);
		}

		public void SpendMoney(int money)
		{
			this.SetBalance(this.GetBalance() - money);
		}

		public void LoadFromPrefs()
		{
			// SaveToPrefs builds the same key, so each CurrencyType has one PlayerPrefs entry,
			// such as Currency_COINS.
			string key = "Currency_" + this.CurrencyType;
			int savedBalance = PlayerPrefs.GetInt(key, this.DefaultMoney);
			// When the check data does not match the loaded amount, that amount is discarded and
			// the key is removed, so zero is handed to SetBalance.
			if (!CoreDataProtection.CheckData(key, savedBalance.ToString()))
			{
				savedBalance = 0;
				PlayerPrefs.DeleteKey(key);
			}
			if (SplashDevMenu.isLogDebugInfo)
			{
				Debug.Log("Currency.LoadFromPrefs : Load currency " + this.CurrencyType + " balance " + savedBalance);
			}
			// SetBalance refreshes the hash, saves and raises onBalanceChange only when the loaded
			// amount differs from the current field.
			this.SetBalance(savedBalance);
		}

		public void SaveToPrefs()
		{
			if (SplashDevMenu.isLogDebugInfo)
			{
				Debug.Log(string.Concat(new object[]
				{
					"Currency.SaveToPrefs : Start save currency ",
					this.CurrencyType,
					" balance ",
					this.balance
				}));
			}
			string key = "Currency_" + this.CurrencyType;
			PlayerPrefs.SetInt(key, this.balance);
			// Check data is written next to the int so that LoadFromPrefs can verify the pair
			// later.
			CoreDataProtection.WriteCheckData(key, this.balance.ToString());
			if (SplashDevMenu.isLogDebugInfo)
			{
				Debug.Log("Currency.SaveToPrefs : Save currency complete");
			}
		}

		public void DisableCurrency()
		{
			this.Enabled = false;
		}

		public void EnableCurrency()
		{
			this.Enabled = true;
		}

		public override string ToString()
		{
			return this.FormattedValue;
		}

		/// <summary>
		/// Starts as an empty delegate. SetBalance still null-checks it before invoking.
		/// </summary>
		public Action onBalanceChange = delegate()
		{
		};

		/// <summary>
		/// The empty default lets the Enabled setter invoke it without a null check.
		/// </summary>
		public Action onEnableChanged = delegate()
		{
		};

		public CurrencyType CurrencyType;

		private int balance;

		private int balanceHash;

		private int defaultMoney;

		private bool enabled = true;
	}
}
