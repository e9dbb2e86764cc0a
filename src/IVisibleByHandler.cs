/// <summary>
/// Contract for objects that can be asked to show, to hide or to reset their visibility state.
/// </summary>
public interface IVisibleByHandler
{
    void TryToShow();
    void TryToHide();
    void ResetVisibilityState();
}
