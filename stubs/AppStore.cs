// Stand-in for the app store's billing service (namespace Store): unpaid unless a test calls PayForTest.
using System;
using System.Linq;
using UnityEngine;

namespace Store
{
    public class StoreProduct
    {
        public string productId;
        public string price; // null: no price given
    }

    // Answers come half a second of game time later, as from a store far away.
    public static class AppStore
    {
        const float Delay = 0.5f;
        static bool paid;
        static string[] restorableProductIds = new string[0];

        public static void RequestProducts(string[] productIds, Action<StoreProduct[]> onSuccess, Action<string> onFailure)
        {
            StoreProduct[] products = productIds.Select(id => new StoreProduct { productId = id }).ToArray();
            EngineHost.Later(() => onSuccess(products), Delay);
        }

        public static void Purchase(string productId, Action<string> onSuccess, Action<string> onFailure)
        {
            if (paid)
                EngineHost.Later(() => onSuccess(productId), Delay);
            else
                EngineHost.Later(() => onFailure("Unable to reach the store."), Delay);
        }

        public static void RestorePurchases(Action<string[]> onSuccess, Action<string> onFailure)
        {
            string[] restored = restorableProductIds;
            EngineHost.Later(() => onSuccess(restored), Delay);
        }

        // Only tests call this: purchases then succeed and a restore returns these ids.
        public static void PayForTest(params string[] restorableProductIds)
        {
            paid = true;
            AppStore.restorableProductIds = restorableProductIds;
        }

        // Called by EngineHost.Reset: back to unpaid.
        internal static void Reset()
        {
            paid = false;
            restorableProductIds = new string[0];
        }
    }
}
