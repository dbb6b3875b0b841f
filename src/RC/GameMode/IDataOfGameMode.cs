using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.GameMode
{
    public interface IDataOfGameMode
    {
        RC.Currency.CurrencyItem AttemptsPrice { get; }
        void OnBuyAttempts();
        int Attempts { get; set; }
        int AttemptsBigIcon { get; }
    }
}

