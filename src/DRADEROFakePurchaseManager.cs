/*
 * Purchase manager that never completes a sale: each Purchase is logged and then reported to
 * onItemBuyFail subscribers, and RestorePurchases only logs.
 */
using UnityEngine;

public class DRADEROFakePurchaseManager : IPurchaseManager {

    //NOTE: If donate dialog changed - change this const!
    private const string DONATE_PLACEHOLDER_DIALOG = "archieDonatePlaceholder";

    public event System.Action<PurchaseItem> onItemBuySuccess;
    public event System.Action<PurchaseItem> onItemBuyFail;

    public void Purchase(PurchaseItem item) {
        Debug.Log("[DRADEROFakePurchaseManager]: " + item.ToString());

        // Fail listeners get the same item that was requested, so the shop can tell which purchase
        // failed.
        if (onItemBuyFail != null) {
            onItemBuyFail.Invoke(item);
        }
    }

    public void RestorePurchases() {
        Debug.Log("[DRADEROFakePurchaseManager]: RestorePurchases");
    }
}
