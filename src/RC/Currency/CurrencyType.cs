using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.Currency
{
    public enum CurrencyType
    {
        COINS, CRYSTALS
    }
}

