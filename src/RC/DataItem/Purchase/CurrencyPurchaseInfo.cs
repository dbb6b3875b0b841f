using RC.Currency;

namespace RC.DataItem.Purchase
{
    /// <summary>
    /// A store product that grants game currency: a base amount and a sale bonus.
    /// </summary>
    public class CurrencyPurchaseInfo : InApplicationPurchaseInfo
    {
        public CurrencyPurchaseInfo(string productID, CurrencyItem gameCurrency, CurrencyItem gameCurrencySale) : base(productID, null)
        {
            GameCurrency = gameCurrency;
            GameCurrencySale = gameCurrencySale;
        }

        public CurrencyItem GameCurrency;
        public CurrencyItem GameCurrencySale;

        protected override void Provide()
        {
            CurrencyManager.AddMoney(GameCurrency, CurrencyManager.REASON_OF_CHANGE.provide_inapp);
            CurrencyManager.AddMoney(GameCurrencySale, CurrencyManager.REASON_OF_CHANGE.provide_inapp_sale);
        }
    }
}
