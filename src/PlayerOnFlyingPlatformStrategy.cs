/*
 * On a flying platform, keyboard vertical input and a held touch both drive the PlatformFlyUp
 * axis, and a reset sets it to false.
 */
using UnityEngine;

public class PlayerOnFlyingPlatformStrategy : PlayerInputHandlerStrategy
{
    public PlayerOnFlyingPlatformStrategy() : base()
    {
        HandlerName = PlayerHandlerName.PlayerOnFlyingPlatform;
    }

    #region Overridden methods

    public override void HandleMovementVector(Vector2 direction, InputSourcesName inputName)
    {
        // Swipe and joystick directions are ignored; only keyboard y is written to the axis.
        if (inputName == InputSourcesName.KeyboardInput)
        {
            CustomInput.SetAxis(InputAxises.PlatformFlyUp, direction.y);  
        }
    }

    public override void HandleAnyTouchOnUpdate(TKAnyTouchRecognizer recognizer)
    {
        // The axis is true only while the touch is still held in the recognizer's area, and false
        // in every other recognizer state.
        CustomInput.SetAxis(InputAxises.PlatformFlyUp, recognizer.state == TKGestureRecognizerState.RecognizedAndStillRecognizing);
    }

    public override void ResetMovementChangesInHandler()
    {
        CustomInput.SetAxis(InputAxises.PlatformFlyUp, false);
    }
    #endregion
}
