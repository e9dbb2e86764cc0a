/*
 * The mounted handler works like the on-ground one for movement, Jump and point-and-click taps,
 * but it has no swipe jumps and no action state to reset.
 */
using UnityEngine;
public class PlayerOnMountStrategy : PlayerInputHandlerStrategy
{
    private Camera gameCamera;

    public PlayerOnMountStrategy() : base()
    {
        HandlerName = PlayerHandlerName.PlayerOnMount;
        // The camera is found by name once here, so GameCamera must exist when the handler is
        // created.
        gameCamera = GameObject.Find("GameCamera").GetComponent<Camera>();
    }

    #region Overridden methods

    public override void HandleMovementVector(Vector2 direction, InputSourcesName inputName)
    {
        CustomInput.SetAxis(InputAxises.Horizontal, direction.x);
        CustomInput.SetAxis(InputAxises.Vertical, direction.y);

    }

    public override void HandleButtonAction(InputSourcesName inputName, InputAxises action, bool value)
    {
        // The pressed or released flag is ignored, so every Jump call acts; the keyboard source
        // sends Jump only on the frame of the press.
        if (action == InputAxises.Jump)
        {
            CustomInput.PerformAction(InputAxises.Jump);
        }
    }

    public override void HandleTapInPosition(InputSourcesName inputName, Vector2 position)
    {
        // Taps from sources other than point-and-click are dropped.
        if (inputName == InputSourcesName.PointAndClickInput)
        {
            CustomInput.PerformAction(InputAxises.PointAndClick, gameCamera.ScreenToWorldPoint(position));
        }
    }

    public override void ResetMovementChangesInHandler()
    {
        CustomInput.SetAxis(InputAxises.Horizontal, 0f);
        CustomInput.SetAxis(InputAxises.Vertical, 0f);
    }

    #endregion
}
