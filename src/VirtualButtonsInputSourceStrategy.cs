/*
 * On-screen joystick input: configuration shows the movement panel, builds a joystick recognizer
 * bound to the panel's movement area and a touch-anywhere recognizer, and then runs the base
 * setup. Each change of joystick direction is passed on both as a movement vector and as a swipe,
 * and releasing the joystick resets the handler. On each update, the hold recognizer is passed to
 * the handler. The base ChangeRecognizersForPlayerHandler hides the movement panel on every
 * handler switch.
 */
using System.Collections.Generic;
using UnityEngine;

public class VirtualButtonsInputSourceStrategy : InputSourceStrategy
{
    #region Private fields
    private JoystickRecognizer movementRecognizer;
    private TKAnyTouchRecognizer anyTouchRecognizer;

    #endregion

    #region Constructor

    public VirtualButtonsInputSourceStrategy() : base()
    {
        InputName = InputSourcesName.VirtualButtonsInput;
    }
    #endregion

    #region Overriden methods

    protected override void SetupRecognizersForHandlersData()
    {
        // The same table shape as the swipe source, with the joystick taking the swipe
        // recognizer's place; unlisted states get no recognizers.
        recognizersForStrategy = new Dictionary<PlayerHandlerName, List<TKAbstractGestureRecognizer>> {
            { PlayerHandlerName.PlayerFishing,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            },
            { PlayerHandlerName.PlayerInBattle,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            },
            { PlayerHandlerName.PlayerInDialogue,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            },
            { PlayerHandlerName.PlayerOnFlyingPlatform,
                new List<TKAbstractGestureRecognizer> {
                    anyTouchRecognizer
                }
            },
            { PlayerHandlerName.PlayerOnGround,
                new List<TKAbstractGestureRecognizer> {
                    movementRecognizer,
                    tapRecognizer,
                    anyTouchRecognizer
                }
            },
            {PlayerHandlerName.PlayerOnLadder,
                new List<TKAbstractGestureRecognizer> {
                    movementRecognizer,
                    tapRecognizer
                }
            },
            { PlayerHandlerName.PlayerOnRope,
                new List<TKAbstractGestureRecognizer> {
                    movementRecognizer,
                    tapRecognizer
                }
            }
        };
    }

    public override void ConfigureInputSources()
    {
        // The joystick and hold recognizers must exist before the base call builds the table that
        // refers to them.
        InitializeVirtualJoystickControls();
        base.ConfigureInputSources();
    }

    public override void HandleInputsOnUpdate()
    {
        InputManager.InputHandler.HandleAnyTouchOnUpdate(anyTouchRecognizer);
    }

    #endregion

    #region Private methods

    private void InitializeVirtualJoystickControls()
    {
        Singleton<UIManager>.Instance.MovementPanel.Show();
        movementRecognizer = new JoystickRecognizer();
        // The joystick's area comes from the CircleCollider2D on the panel's movement area, so
        // that object needs one.
        movementRecognizer.joystickCollider = Singleton<UIManager>.Instance.MovementPanel.movementArea.GetComponent<CircleCollider2D>();
        movementRecognizer.gestureRecognizedEvent += (r) => {
            // Only a changed direction is passed on, and it is sent unrounded; the ground handler
            // compares its y with the previous value to detect a rising stick.
            if (r.joystickDirection != desiredMoveDirection)
            {
                desiredMoveDirection = r.joystickDirection;
                InputManager.InputHandler.HandleMovementVector(desiredMoveDirection, InputName);
                InputManager.InputHandler.HandleSwipe(InputName, desiredMoveDirection);
            }
        };
        // Releasing the joystick resets the handler, which zeroes the movement axes the joystick
        // set.
        movementRecognizer.gestureCompleteEvent += (r) => {
            InputManager.InputHandler.ResetHandler();
        };
        TouchKit.addGestureRecognizer(movementRecognizer);
        // The hold recognizer covers the full width and the lower 80% of the screen height,
        // measured from the origin.
        anyTouchRecognizer = new TKAnyTouchRecognizer(new TKRect(0f, 0f, Screen.width, Screen.height * 0.8f));
        TouchKit.addGestureRecognizer(anyTouchRecognizer);
    }

    protected override void RemoveGestureRecognizers()
    {
        // The base removes the tap recognizer, and the two checks below then remove the joystick
        // and hold recognizers if they were created.
        base.RemoveGestureRecognizers();
        if (movementRecognizer!= null)
        {
            TouchKit.removeGestureRecognizer(movementRecognizer);
        }
        if (anyTouchRecognizer != null)
        {
            TouchKit.removeGestureRecognizer(anyTouchRecognizer);
        }
    }
    #endregion
}
