/*
 * Turns input from each source into rope actions while the player hangs on a rope. Movement goes
 * to the horizontal and vertical axes through dead zones that depend on the source. Jump releases
 * the rope, leftward swipes or keyboard left trigger a rope jump, and taps release or jump
 * depending on the source. With point-and-click, auto climb and swing stay on at each update.
 * ResetMovementChangesInHandler clears every axis this strategy sets.
 */
using UnityEngine;

public class PlayerOnRopeStrategy : PlayerInputHandlerStrategy
{
    public PlayerOnRopeStrategy()
    {
        HandlerName = PlayerHandlerName.PlayerOnRope;
    }

    public override void HandleMovementVector(Vector2 direction, InputSourcesName inputName)
    {
        // VM+ : Virtual movement input
        if (inputName == InputSourcesName.VirtualButtonsInput)
        {
            // Virtual buttons use small dead zones, 0.3 horizontally and 0.4 vertically. Other
            // sources need 0.8, so x = 0.5 passes here but becomes 0 below.
            CustomInput.SetAxis(InputAxises.Horizontal, Mathf.Abs(direction.x) > 0.3 ? direction.x : 0);
            CustomInput.SetAxis(InputAxises.Vertical, Mathf.Abs(direction.y) > 0.4 ? direction.y : 0);
        }
        else
        {
            CustomInput.SetAxis(InputAxises.Horizontal, Mathf.Abs(direction.x) > 0.8 ? direction.x : 0);
            CustomInput.SetAxis(InputAxises.Vertical, Mathf.Abs(direction.y) > 0.8 ? direction.y : 0);
        }

        // Keyboard left also jumps off the rope, in addition to setting the axis.
        if (inputName == InputSourcesName.KeyboardInput && direction.x < 0)
            CustomInput.PerformAction(InputAxises.RopeJump);
    }


    public override void HandleButtonAction(InputSourcesName inputName, InputAxises action, bool value)
    {
        if (action == InputAxises.Jump)
        {
            // Only Jump is handled, and other buttons are ignored.
            CustomInput.PerformAction(InputAxises.ReleaseRope);
        }
    }

    public override void HandleSwipe(InputSourcesName inputName, Vector2 direction)
    {
        if (inputName == InputSourcesName.LongSwipeInput ||
            inputName == InputSourcesName.VirtualButtonsInput)
        {
            if (direction.x < 0)
            {
                CustomInput.PerformAction(InputAxises.RopeJump);
            }
        }
    }

    public override void HandleTapInPosition(InputSourcesName inputName, Vector2 position)
    {
        if (inputName == InputSourcesName.LongSwipeInput ||
            inputName == InputSourcesName.VirtualButtonsInput)
        {
            CustomInput.PerformAction(InputAxises.ReleaseRope);
        }
        else if (inputName == InputSourcesName.PointAndClickInput)
        {
            // The tap's screen position is converted to world space with the main camera, and the
            // same point is passed to both actions.
            Vector2 point = Camera.main.ScreenToWorldPoint(position);
            CustomInput.PerformAction(InputAxises.RopeJump, point);
            CustomInput.PerformAction(InputAxises.PointAndClick, point);
        }
    }

    public override void HandleOnUpdate(InputSourcesName inputName)
    {
        if (inputName == InputSourcesName.PointAndClickInput)
        {
            CustomInput.SetAxis(InputAxises.AutoClimbOnRope, true);
            CustomInput.SetAxis(InputAxises.AutoSwingOnRope, true);
        }
    }

    public override void ResetMovementChangesInHandler()
    {
        CustomInput.SetAxis(InputAxises.Horizontal, 0);
        CustomInput.SetAxis(InputAxises.Vertical, 0);
        CustomInput.SetAxis(InputAxises.AutoClimbOnRope, false);
        CustomInput.SetAxis(InputAxises.AutoSwingOnRope, false);
    }
}
