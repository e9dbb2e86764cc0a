/*
 * The on-ground handler copies movement vectors to the Horizontal and Vertical axes, turns Jump
 * buttons and upward swipes into jumps, and maps point-and-click taps to world points for the
 * PointAndClick action. verticalAxis keeps the last joystick y between calls so that a jump fires
 * only on a rise, and ResetActionChangesInHandler clears it.
 */
using UnityEngine;

public class PlayerOnGroundStrategy : PlayerInputHandlerStrategy
{
    private float verticalAxis;
    private Camera gameCamera;

    public PlayerOnGroundStrategy() : base()
    {
        HandlerName = PlayerHandlerName.PlayerOnGround;
        // The camera is looked up by name once, so a GameCamera object must already exist when
        // this handler is built.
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
        if (action == InputAxises.Jump)
        {
            CustomInput.PerformAction(InputAxises.Jump);
        }
    }

    public override void HandleSwipe(InputSourcesName inputName, Vector2 direction) 
    {
        // A long swipe jumps when its normalized y is above 0.4; for example, (0.6, 0.8) jumps and
        // (0.95, 0.3) does not.
        if (inputName == InputSourcesName.LongSwipeInput && direction.y > 0.4) 
        {
            CustomInput.PerformAction(InputAxises.Jump);   
        }
        if (inputName == InputSourcesName.VirtualButtonsInput)
        {
            // A joystick jump needs y to rise above the stored value and exceed 0.3: going from
            // 0.2 to 0.5 jumps, but a later call still at 0.5 does not, because 0.5 has been
            // stored.
            if (direction.y > verticalAxis && direction.y > 0.3) 
            {
                CustomInput.PerformAction(InputAxises.Jump);   
            }
            verticalAxis = direction.y;
        }
    }

    public override void HandleTapInPosition(InputSourcesName inputName, Vector2 position)
    {
        if (inputName == InputSourcesName.PointAndClickInput)
        {
            // Taps from other sources are ignored; the screen position is mapped through the
            // camera found in the constructor.
            CustomInput.PerformAction(InputAxises.PointAndClick, gameCamera.ScreenToWorldPoint(position));
        }
    }

    public override void ResetMovementChangesInHandler()
    {
        CustomInput.SetAxis(InputAxises.Horizontal, 0f);
        CustomInput.SetAxis(InputAxises.Vertical, 0f);
    }

    public override void ResetActionChangesInHandler()
    {
        verticalAxis = 0f;
    }
    #endregion
}
