using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Покупки через магазин. Покупка засчитывается только когда магазин сообщает о ней.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    // Событие завершённой покупки, на него подписан Events.
    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;

    void Start()
    {
        Store.Initialize(this);
    }

    // Кнопка покупки "no-ads" в окне поддержки.
    public void Buy_no_ads()
    {
        Store.InitiatePurchase("no_ads");
    }

    // Куплен ли товар id, по данным магазина.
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
