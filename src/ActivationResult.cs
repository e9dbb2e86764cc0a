/// <summary>
/// What activating an object came to. The numbers can't be recovered from the files; the members
/// keep the order they are listed in here, Default first.
/// </summary>
public enum ActivationResult
{
    Default,
    Successful,
    Failed,
    Dialog,
    SecondaryDialog,
    PartialSuccess,
    ItemUse,
    AnotherItemUse
}
