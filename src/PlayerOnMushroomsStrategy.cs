/*
 * On mushrooms, only point-and-click taps act and become a PointAndClick action at a world point;
 * movement input is ignored, yet a reset still zeroes both axes.
 */
using UnityEngine;
public class PlayerOnMushroomsStrategy : PlayerInputHandlerStrategy
{
    public PlayerOnMushroomsStrategy() : base()
    {
        HandlerName = PlayerHandlerName.PlayerOnMushrooms;
    }

    #region Overrided methods

    public override void HandleTapInPosition(InputSourcesName inputName, Vector2 position)
    {
        if (inputName == InputSourcesName.PointAndClickInput)
        {
            // This uses Camera.main, not the GameCamera found by name in the ground and mount
            // handlers.
            CustomInput.PerformAction(InputAxises.PointAndClick, Camera.main.ScreenToWorldPoint(position));
        }
    }

    public override void ResetMovementChangesInHandler()
    {
        CustomInput.SetAxis(InputAxises.Horizontal, 0f);
        CustomInput.SetAxis(InputAxises.Vertical, 0f);
    }

    #endregion
}
