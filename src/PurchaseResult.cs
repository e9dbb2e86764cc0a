/// <summary>
/// Byte-backed purchase outcome: FAIL is 0, which is also the default value, and SUCCESS is 1.
/// </summary>
public enum PurchaseResult: byte
{
    FAIL    = 0x00,
    SUCCESS = 0x01
}
