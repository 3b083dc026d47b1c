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

    public static class AppStore
    {
        const string UnpaidError = "Unable to reach the store.";

        static bool paid;
        static string[] restorableProductIds = new string[0];

        public static void RequestProducts(string[] productIds, Action<StoreProduct[]> onSuccess, Action<string> onFailure)
        {
            StoreProduct[] products = productIds.Select(id => new StoreProduct { productId = id, price = null }).ToArray();
            Debug.Log("store: request products " + string.Join(", ", productIds) + " → " + products.Length + " products, no prices");
            EngineHost.Later(() => onSuccess(products));
        }

        public static void Purchase(string productId, Action<string> onSuccess, Action<string> onFailure)
        {
            bool paidNow = paid;
            Debug.Log("store: purchase " + productId + " → " + (paidNow ? "paid" : "unpaid"));
            if (paidNow)
                EngineHost.Later(() => onSuccess(productId));
            else
                EngineHost.Later(() => onFailure(UnpaidError));
        }

        public static void RestorePurchases(Action<string[]> onSuccess, Action<string> onFailure)
        {
            string[] restored = paid ? restorableProductIds.ToArray() : new string[0];
            Debug.Log("store: restore → " + (restored.Length == 0 ? "nothing" : string.Join(", ", restored)));
            EngineHost.Later(() => onSuccess(restored));
        }

        // Only tests call this: purchases then succeed and a restore returns these ids.
        public static void PayForTest(params string[] restorableProductIds)
        {
            paid = true;
            AppStore.restorableProductIds = restorableProductIds ?? new string[0];
        }

        // Called by EngineHost.Reset: back to unpaid.
        internal static void Reset()
        {
            paid = false;
            restorableProductIds = new string[0];
        }
    }
}
