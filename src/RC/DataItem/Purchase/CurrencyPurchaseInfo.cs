using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem.Purchase
{
    public class CurrencyPurchaseInfo : RC.DataItem.Purchase.InApplicationPurchaseInfo
    {
        public RC.Currency.CurrencyItem GameCurrency;
        public RC.Currency.CurrencyItem GameCurrencySale;
    }
}

