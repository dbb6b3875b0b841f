using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public class MessageBox : UnityEngine.MonoBehaviour
    {
        public static RC.UI.MessageBox instance { get; }
        public void showMessageBox(RC.Currency.CurrencyItem item, RC.Currency.CurrencyManager.REASON_OF_CHANGE reason, object sender, Action<object> onBuy, Action<object> onDiscard) { throw new System.NotImplementedException(); }
    }
}

