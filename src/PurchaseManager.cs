using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Purchases through the store. A purchase counts only once the store reports it.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    // A completed purchase; Events subscribes to it.
    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;

    void Start()
    {
        Store.Initialize(this);
    }

    // The "no-ads" purchase button in the support window.
    public void Buy_no_ads()
    {
        Store.InitiatePurchase("no_ads");
    }

    // Whether the product id is bought, as the store says.
    public static bool CheckBuyState(string id)
    {
        return Store.WithID(id).hasReceipt;
    }

    public void ProcessPurchase(PurchaseEventArgs args)
    {
        if (OnPurchaseNonConsumable != null)
        {
            OnPurchaseNonConsumable(args);
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.id + " failed: " + reason);
    }
}
