using UnityEngine;

/// <summary>
/// Base for per-state input handlers; every method is a no-op so a state overrides only the input
/// it reacts to.
/// </summary>
public abstract class PlayerInputHandlerStrategy 
{
    #region Private fields
    private PlayerHandlerName handlerName;
    #endregion

    #region Properties

    public PlayerHandlerName HandlerName { get; protected set; }

    #endregion

    #region Virtual methods

    /// <summary>
    /// Handles the vector of movement in direction.
    /// </summary>
    /// <param name="direction">Direction.</param>
    /// <param name="inputName">Input name.</param>
    public virtual void HandleMovementVector(Vector2 direction, InputSourcesName inputName)
    { 
    }

    /// <summary>
    /// Handles the tap in position.
    /// </summary>
    /// <param name="inputName">Input name.</param>
    /// <param name="position">Position.</param>
    public virtual void HandleTapInPosition(InputSourcesName inputName, Vector2 position)
    {
    }

    /// <summary>
    /// Handles the swipe in direction.
    /// </summary>
    /// <param name="inputName">Input name.</param>
    /// <param name="direction">Direction.</param>
    public virtual void HandleSwipe(InputSourcesName inputName, Vector2 direction)
    {
    }

    /// <summary>
    /// Handles the button action, i.e. key or virtual button press.
    /// </summary>
    /// <param name="inputName">Input name.</param>
    /// <param name="action">Pressed action axis.</param>
    /// <param name="value">If there is pressing or releasing event.</param>
    public virtual void HandleButtonAction(InputSourcesName inputName, InputAxises action, bool value)
    {

    }

    /// <summary>
    /// Handles any touch event.
    /// </summary>
    /// <param name="recognizer">Touchkit recognizer</param>
    public virtual void HandleAnyTouchOnUpdate(TKAnyTouchRecognizer recognizer)
    { 
    }

    /// <summary>
    /// Handles the input source additional events in update.
    /// </summary>
    public virtual void HandleOnUpdate(InputSourcesName inputName)
    {
    }
    #endregion

    /// <summary>
    /// Resets the movement changes in handler.
    /// </summary>
    public virtual void ResetMovementChangesInHandler()
    { 
    }

    /// <summary>
    /// Resets the action changes in handler.
    /// </summary>
    public virtual void ResetActionChangesInHandler()
    { 
    }

    /// <summary>
    /// Resets the handler.
    /// </summary>
    public virtual void ResetHandler()
    {
        // Movement is reset before action state; subclasses override these two halves rather than
        // ResetHandler.
        ResetMovementChangesInHandler();
        ResetActionChangesInHandler();
    }
}
