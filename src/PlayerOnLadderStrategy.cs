/*
 * On a ladder, vertical movement drives the Vertical axis, while Jump and taps from swipe or
 * joystick sources release the ladder. With point-and-click input, each update turns on automatic
 * climbing, and the movement reset turns it off again.
 */
using UnityEngine;

public class PlayerOnLadderStrategy : PlayerInputHandlerStrategy
{
    #region Constructor

    public PlayerOnLadderStrategy() : base()
    {
        HandlerName = PlayerHandlerName.PlayerOnLadder;
    }

    #endregion

    #region Overriden methods

    public override void HandleMovementVector(Vector2 direction, InputSourcesName inputName)
    {
        CustomInput.SetAxis(InputAxises.Vertical, direction.y);
    }

    /// <summary>
    /// The pressed or released flag is not read, so any Jump call releases the ladder.
    /// </summary>
    public override void HandleButtonAction(InputSourcesName inputName, InputAxises action, bool value)
    {
        if (action == InputAxises.Jump)
        {
            CustomInput.PerformAction(InputAxises.ReleaseLadder);
        }
    }

    public override void HandleTapInPosition(InputSourcesName inputName, Vector2 position)
    {
        // Point-and-click taps are not turned into a release here; that source drives climbing
        // through HandleOnUpdate instead.
        if (inputName == InputSourcesName.LongSwipeInput || inputName == InputSourcesName.VirtualButtonsInput) 
        {
            CustomInput.PerformAction(InputAxises.ReleaseLadder);
        }
    }

    public override void HandleOnUpdate(InputSourcesName inputName)
    {  
        if (inputName == InputSourcesName.PointAndClickInput) 
        {
            // PointAndClickInputSourceStrategy calls this on every update, so the flag is set
            // again each frame until a reset clears it.
            CustomInput.SetAxis(InputAxises.AutoClimbOnLadder, true);
        }
    }

    public override void ResetMovementChangesInHandler()
    {
        // Horizontal is zeroed too, even though this handler only ever writes Vertical.
        CustomInput.SetAxis(InputAxises.Horizontal, 0f);
        CustomInput.SetAxis(InputAxises.Vertical, 0f);
        CustomInput.SetAxis(InputAxises.AutoClimbOnLadder, false);
    }
    #endregion
}
