/*
 * Purchase manager driven from outside: Purchase only stores the item, and a later Success or Fail
 * call through the static instance raises the matching event with that stored item.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ManualPurchaseManager : IPurchaseManager {

    public static ManualPurchaseManager instance;

    public ManualPurchaseManager() {
        // The most recently constructed manager becomes the shared instance.
        instance = this;
    }

    public event System.Action<PurchaseItem> onItemBuySuccess;
    public event System.Action<PurchaseItem> onItemBuyFail;

    public PurchaseItem item;

    public void Purchase(PurchaseItem item) {
        this.item = item;
        Debug.Log("[ManualPurchaseManager]: " + item.ToString());
    }

    public void RestorePurchases() {
        Debug.Log("[ManualPurchaseManager]: RestorePurchases");
    }

    /// <summary>
    /// If called before any Purchase, the stored item is the default struct, with Type NONE and a
    /// null Id.
    /// </summary>
    public void Success() {
        if (onItemBuySuccess != null) {
            onItemBuySuccess.Invoke(item);
        }
    }

    public void Fail() {
        if (onItemBuyFail != null) {
            onItemBuyFail.Invoke(item);
        }
    }
}
