/*
 * Holds the fixed catalogue of purchasable items, forwards buy and restore requests to a purchase
 * manager created on first use, and turns that manager's success and fail events into game
 * effects, an onItemBuy notification and an analytics event. Initialize, called directly or by the
 * first property access, builds a MobilePurchaseManager and subscribes both handlers; callers then
 * use BuyItem and listen to onItemBuy.
 */
using UnityEngine;
using System.Collections.Generic;

public static class DRADEROItemsShop {

    public const string ID_BEER_ITEM = "dradero_beer";
    public const string ID_UNLOCK_CHAPTER_ONE_ITEM = "unlock_chapter_one";

    /// <summary>
    /// Catalogue keyed by item type; each item's Id is the store product id that GetItemById
    /// matches against.
    /// </summary>
    private static Dictionary<PurchaseItemType, PurchaseItem> items = new Dictionary<PurchaseItemType, PurchaseItem>() {
        { PurchaseItemType.BEER, new PurchaseItem(PurchaseItemType.BEER, 100, ID_BEER_ITEM, "Beer for developers") },
        { PurchaseItemType.UNLOCK_CHAPTER_ONE, new PurchaseItem(PurchaseItemType.UNLOCK_CHAPTER_ONE, 1000, ID_UNLOCK_CHAPTER_ONE_ITEM, "Unlock chapter one") }
    };

    private static IPurchaseManager m_purchaseManager = null;
    /// <summary>
    /// Runs Initialize lazily, so BuyItem and RestorePurchases work without an explicit setup call.
    /// </summary>
    private static IPurchaseManager PurchaseManager {
        get {
            if (m_purchaseManager == null) {
                Initialize();
            }

            return m_purchaseManager;
        }
    }

    public static event System.Action<PurchaseItemType, PurchaseResult> onItemBuy;

    #region Initialization

    /// <summary>
    /// Calling this again replaces the manager with a fresh one and subscribes the handlers to that
    /// new one.
    /// </summary>
    public static void Initialize() {
        m_purchaseManager = new MobilePurchaseManager();
        m_purchaseManager.onItemBuySuccess += HandleItemPurchaseSuccess;
        m_purchaseManager.onItemBuyFail += HandleItemPurchaseFail;
    }

    #endregion

    /// <summary>
    /// Buy item by enum identifer
    /// </summary>
    /// <param name="itemType"></param>
    public static void BuyItem(PurchaseItemType itemType) {
        PurchaseItem item;
        // Types missing from the catalogue, such as NONE, are only logged and no purchase starts.
        if (items.TryGetValue(itemType, out item)) {
            PurchaseManager.Purchase(item);
        }
        else {
            Debug.Log("Have no item in shop: " + itemType.ToString());
        }
    }

    public static void RestorePurchases() {
        PurchaseManager.RestorePurchases();
    }

    #region Handlers

    private static void HandleItemPurchaseSuccess(PurchaseItem item) {
        switch (item.Type) {
            case PurchaseItemType.BEER:
                Debug.Log("Handle beer purchase");
                break;
            case PurchaseItemType.UNLOCK_CHAPTER_ONE:
                Debug.Log("Handle unlock chapter one purchase");
                // The unlock is saved straight away, before onItemBuy listeners hear of the
                // success.
                Singleton<GameDataManager>.Instance.appState.SetChapterBuyed(GameChapter.CHAPTER_ONE);
                Singleton<GameDataManager>.Instance.Save();
                break;
        }

        if (onItemBuy != null) {
            onItemBuy(item.Type, PurchaseResult.SUCCESS);
        }

        // Analytics are only sent for successful purchases, recording the item type name under the
        // purchase-success key.
        string eventName = CustomEventName.Purchases.ToString();
        Dictionary<string, object> eventData = new Dictionary<string, object>() {
            { CustomEventDataName.PurchaseSucceseful.ToString(), item.Type.ToString() }
        };
        DRADEROAnalytics.LogEvent(eventName, eventData);
    }

    private static void HandleItemPurchaseFail(PurchaseItem item) {
        Debug.Log("Handle purchase fail: " + item.ToString());

        if (onItemBuy != null) {
            onItemBuy(item.Type, PurchaseResult.FAIL);
        }
    }

    #endregion

    /// <summary>
    /// Linear search over the catalogue by store id; a null, empty or unknown id returns
    /// PurchaseItem.EMPTY, whose Type is NONE.
    /// </summary>
    public static PurchaseItem GetItemById(string id) {
        if (!string.IsNullOrEmpty(id)) {
            foreach (var item in items) {
                if (item.Value.Id.Equals(id)) {
                    return item.Value;
                }
            }
        }

        return PurchaseItem.EMPTY;
    }
}
