/// <summary>
/// Byte-backed purchase item kinds: NONE is 0, BEER is 0x0A (10) and UNLOCK_CHAPTER_ONE is 0x0B
/// (11).
/// </summary>
public enum PurchaseItemType : byte
{
    NONE        = 0x00,

    BEER        = 0x0A,
    UNLOCK_CHAPTER_ONE = 0x0B
}
