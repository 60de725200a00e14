// Stand-in for the ad service (UnityEngine.Advertisements), the app store
// (UnityEngine.Purchasing) and the first-person controller of the engine's standard assets. They
// reach no network: the ad service has an ad ready once initialized and reports it watched; the
// store answers every purchase unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized;
        /// <summary>The placements shown, for the example to print.</summary>
        public static readonly List<string> shown = new List<string>();
        /// <summary>Placements that have no ad ready even once initialized.</summary>
        public static readonly List<string> notReady = new List<string>();

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady() { return isInitialized; }

        public static bool IsReady(string placementId) { return isInitialized && !notReady.Contains(placementId); }

        public static void Show(string placementId, ShowOptions options)
        {
            shown.Add(placementId);
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public string id;
        public bool hasReceipt;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    /// <summary>The store: every purchase asked for is declined.</summary>
    public static class Store
    {
        static readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
        static IStoreListener listener;

        public static void Initialize(IStoreListener storeListener)
        {
            listener = storeListener;
        }

        public static Product WithID(string id)
        {
            if (!products.TryGetValue(id, out Product p)) products[id] = p = new Product { id = id };
            return p;
        }

        public static void InitiatePurchase(string id)
        {
            if (listener != null) listener.OnPurchaseFailed(WithID(id), PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>For a test's own call only: records the product as bought and reports it.</summary>
        public static void RecordPurchase(string id)
        {
            WithID(id).hasReceipt = true;
            if (listener != null) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = WithID(id) });
        }

        /// <summary>For the tests: forgets every purchase.</summary>
        public static void Clear()
        {
            products.Clear();
        }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class MouseLook
    {
        public Vector2 LookAxis;
    }

    /// <summary>Holds the move and look input; it moves nothing.</summary>
    public class RigidbodyFirstPersonController : MonoBehaviour
    {
        public Vector2 RunAxis;
        public MouseLook mouseLook = new MouseLook();
    }
}
