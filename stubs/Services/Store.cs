// Stands in for the store: the native store bridge (NativeStore, NativeSDK) and the in-app purchase service
// (MobInAppService). It answers unpaid: no price is loaded and a purchase fails, unless a test's own call marked
// the product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RC.SDK
{
    public static class NativeSDK
    {
        public static Action ShopPriceWasLoaded = () => { };
        public static Action StoreSendCallbackEvent = () => { };
    }

    public class NativeStore
    {
        public static NativeStore Instance { get; } = new NativeStore();

        private readonly HashSet<string> paidProducts = new HashSet<string>();

        /// <summary>No price is loaded without the store, so there is no text to show.</summary>
        public string GetFormattedPriceByProductID(string productId)
        {
            return string.Empty;
        }

        /// <summary>Asks the store to buy; the answer goes to onResult and raises StoreSendCallbackEvent.</summary>
        public void BuyProduct(string productId, Action<bool> onResult)
        {
            bool paid = paidProducts.Remove(productId);
            Debug.Log("NativeStore.BuyProduct : " + productId + (paid ? " paid" : " failed, not paid"));
            onResult(paid);
            NativeSDK.StoreSendCallbackEvent();
        }

        /// <summary>A test's own call: the next purchase of productId is paid.</summary>
        public void MarkPaid(string productId)
        {
            paidProducts.Add(productId);
        }
    }
}

namespace TORVATIA.SDK
{
    public class MobInAppService : MonoBehaviour
    {
        public static MobInAppService Instance { get; private set; }

        public static void Init(MobInAppService prefab)
        {
            Instance = Instantiate(prefab);
            Debug.Log("MobInAppService.Init : store connected, nothing paid");
        }
    }
}
