/*
 * Editor-side purchase manager: every Purchase is logged and at once reported to success
 * subscribers, and RestorePurchases only writes a log line.
 */
using UnityEngine;

public class DRADEROEditorPurchaseManager : IPurchaseManager {

    public event System.Action<PurchaseItem> onItemBuySuccess;
    public event System.Action<PurchaseItem> onItemBuyFail;

    public void Purchase(PurchaseItem item) {
        Debug.Log("[DRADEROEditorPurchaseManager]: " + item.ToString());
        if (onItemBuySuccess != null) {
            onItemBuySuccess.Invoke(item);
        }
    }

    public void RestorePurchases() {
        Debug.Log("[DRADEROEditorPurchaseManager]: RestorePurchases");
    }
}
