using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem.Purchase
{
    public class PurchaseInfo
    {
        public void PurchaseAction() { throw new System.NotImplementedException(); }
    }
}

