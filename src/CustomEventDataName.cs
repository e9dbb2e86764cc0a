/// <summary>
/// Keys of analytics event data, sent by member name.
/// </summary>
public enum CustomEventDataName
{
    PurchaseSucceseful,
    RunLevel
}
