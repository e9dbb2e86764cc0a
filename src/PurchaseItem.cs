/*
 * Immutable shop item data plus the byte item types; the byte value also serves as the numeric
 * item id sent to Steam.
 */
using System;

public enum PurchaseItemType : byte {
    NONE = 0,
    BEER = 10,
    UNLOCK_CHAPTER_ONE = 11
}

public struct PurchaseItem {

    public int Price {
        get;
        private set;
    }
    public string Description {
        get;
        private set;
    }
    public string Id {
        get;
        private set;
    }
    public PurchaseItemType Type {
        get;
        private set;
    }

    public PurchaseItem(PurchaseItemType type, int price, string id, string description) {
        Price = price;
        Id = id;
        Description = description;
        Type = type;
    }

    public byte GetItemTypeId() {
        return (byte)Type;
    }

    /// <summary>
    /// Returned for unknown lookups: Type NONE, price 0, empty Id and Description.
    /// </summary>
    public static PurchaseItem EMPTY = new PurchaseItem(PurchaseItemType.NONE, 0, string.Empty, string.Empty);
}
