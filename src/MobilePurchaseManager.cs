/*
 * Purchase manager built on Unity IAP: the constructor registers the beer product and starts
 * asynchronous initialization with itself as listener, OnInitialized stores the controller that
 * Purchase needs, and ProcessPurchase or OnPurchaseFailed map the store product id back to a shop
 * item and raise the success or fail event.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class MobilePurchaseManager : IPurchaseManager, IStoreListener {

    public event System.Action<PurchaseItem> onItemBuySuccess;
    public event System.Action<PurchaseItem> onItemBuyFail;

    private IStoreController controller = null;
    private IExtensionProvider extensions = null;

    public MobilePurchaseManager() {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The beer product uses the shop id on the Apple store and a different id on Google Play,
        // both mapped to the same product definition.
        builder.AddProduct(DRADEROItemsShop.ID_BEER_ITEM, ProductType.Consumable, new IDs() {
            { DRADEROItemsShop.ID_BEER_ITEM, AppleAppStore.Name },
            { "beer", GooglePlay.Name },
        });

        UnityPurchasing.Initialize(this, builder);
    }

    public void Purchase(PurchaseItem item) {
        Debug.Log("[MobilePurchaseManager] Purchase: " + item.Id);
        // Precondition: OnInitialized must have run, since controller stays null until then.
        controller.InitiatePurchase(item.Id);
    }

    #region IStoreListener

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.LogError("[MobilePurchaseManager] OnInitializeFailed: " + error.ToString());
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        Debug.Log("[MobilePurchaseManager] ProcessPurchase: " + e.ToString());
        if (onItemBuySuccess != null) {
            // An id missing from the shop catalogue yields PurchaseItem.EMPTY, which still reaches
            // success listeners.
            onItemBuySuccess(DRADEROItemsShop.GetItemById(e.purchasedProduct.definition.id));
        }

        // Complete tells Unity IAP the purchase is finished and needs no further processing.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p) {
        Debug.LogErrorFormat("[MobilePurchaseManager] OnPurchaseFailed: {0}, {1}", i.ToString(), p.ToString());
        if (onItemBuyFail != null) {
            onItemBuyFail(DRADEROItemsShop.GetItemById(i.definition.id));;
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        this.controller = controller;
        this.extensions = extensions;
    }

    #endregion

    public void RestorePurchases() {
        Debug.Log("[MobilePurchaseManager] Purchases restoring auto. Check");
    }

    /// <summary>
    /// Asks the Apple extension to restore transactions and logs whether the restoration succeeded.
    /// </summary>
    private void RestoreTransactionsIOS() {
        if (extensions != null) {
            var apple = extensions.GetExtension<IAppleExtensions>();
            if(apple!= null) {
                apple.RestoreTransactions((result) => {
                    if (result) {
                        Debug.Log("Restoration process succeeded");
                    }
                    else {
                        Debug.Log("Restoration failed");
                    }
                });
            }
        }

        Debug.LogError("[MobilePurchaseManager] Purchase restoring failed: Not initialized");
    }
}
