using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem.Purchase
{
    public class InApplicationPurchaseInfo : RC.DataItem.Purchase.PurchaseInfo
    {
        public string ProductID;
    }
}

