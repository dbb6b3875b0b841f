/*
 * Wraps one store product id. PurchaseAction asks NativeStore to buy it, and the answer callback
 * runs Provide only when paid. CoreDataShop.PurchasesWasUpdated is then raised either way.
 * Subclasses override Provide instead of passing an action.
 */
using System;
using RC.SDK;
using RC.UI;
using UnityEngine;

namespace RC.DataItem.Purchase
{
    /// <summary>
    /// A store product: bought through the store, provided once the store says it is paid.
    /// </summary>
    public class InApplicationPurchaseInfo : PurchaseInfo
    {
        private readonly Action provide;

        public InApplicationPurchaseInfo(string productID, Action provide)
        {
            ProductID = productID;
            // A subclass that passes null here must override Provide, or a paid answer calls a
            // null delegate.
            this.provide = provide;
        }

        public string ProductID;

        public override void PurchaseAction()
        {
            NativeStore.Instance.BuyProduct(ProductID, onStoreAnswer);
        }

        private void onStoreAnswer(bool paid)
        {
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("InApplicationPurchaseInfo.onStoreAnswer : " + ProductID + " paid: " + paid);
            if (paid)
                Provide();
            CoreDataShop.PurchasesWasUpdated();
        }

        protected virtual void Provide()
        {
            provide();
        }
    }
}
