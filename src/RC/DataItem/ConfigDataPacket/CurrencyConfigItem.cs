using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem.ConfigDataPacket
{
    public class CurrencyConfigItem
    {
        public CurrencyConfigItem() { }
        public int count;
        public RC.Currency.CurrencyType type;
    }
}

