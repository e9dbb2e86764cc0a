/*
 * Keyboard input source: it gives the four listed handler states only the shared tap recognizer,
 * and each update reads the raw Horizontal and Vertical axes and the Jump button from Unity's
 * Input and passes them to the current input handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeyboardInputSourceStrategy : InputSourceStrategy
{
    #region Constructor 

    public KeyboardInputSourceStrategy() : base()
    {
        InputName = InputSourcesName.KeyboardInput;

    }

    #endregion

    protected override void SetupRecognizersForHandlersData()
    {
        // Handler states missing from this table, such as the ladder, get an empty recognizer list
        // when ChangeRecognizersForPlayerHandler switches to them.
        recognizersForStrategy = new Dictionary<PlayerHandlerName, List<TKAbstractGestureRecognizer>> {
            { PlayerHandlerName.PlayerFishing, new List<TKAbstractGestureRecognizer> { tapRecognizer } },
            { PlayerHandlerName.PlayerInBattle, new List<TKAbstractGestureRecognizer> { tapRecognizer } },
            { PlayerHandlerName.PlayerInDialogue, new List<TKAbstractGestureRecognizer> { tapRecognizer } },
            { PlayerHandlerName.PlayerOnGround, new List<TKAbstractGestureRecognizer> { tapRecognizer } }
        };

    }
    #region Overridden methods
    public override void HandleInputsOnUpdate()
    {
        // The vector is sent every update even when it is zero, so handlers see movement stop once
        // the keys are released.
        var moveDirection = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        InputManager.InputHandler.HandleMovementVector(moveDirection, InputName);
        // The handlers act on any Jump call, so it is sent only on the frame of the press.
        if (Input.GetButtonDown("Jump"))
            InputManager.InputHandler.HandleButtonAction(InputName, InputAxises.Jump, true);
    }
    #endregion

}
