/*
 * Lets callers start a purchase or a restore, with the outcomes arriving through the success and
 * fail events.
 */
using System;

// ReSharper disable once CheckNamespace
interface IPurchaseManager
{
    event Action<PurchaseItem> onItemBuySuccess;
    event Action<PurchaseItem> onItemBuyFail;
    void Purchase(PurchaseItem item);
    void RestorePurchases();
}
