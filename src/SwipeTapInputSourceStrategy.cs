/*
 * Swipe-based touch input: a long-swipe recognizer turns drags into movement and swipe calls, a
 * touch-anywhere recognizer reports holds on each update, and the base tap recognizer handles
 * taps. desiredMoveDirection is shared with the swipe listener, so handlers are only told about
 * changes of direction, and when a swipe ends the handler is reset. The ladder and rope states get
 * swipe plus tap, the ground state gets all three, and the flying platform gets only the hold
 * recognizer.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwipeTapInputSourceStrategy : InputSourceStrategy
{
    #region Private fields
    private LongSwipeRecognizer movementRecognizer;
    private TKAnyTouchRecognizer anyTouchRecognizer;

    #endregion

    #region Constructor 

    public SwipeTapInputSourceStrategy() : base()
    {
        InputName = InputSourcesName.LongSwipeInput;
    }

    #endregion

    #region Overriden methods

    public override void ConfigureInputSources()
    {
        // This must run before the base call, so that the handler table built there holds real
        // recognizers and not nulls.
        AddMovementGestureRecognizers();
        base.ConfigureInputSources();
    }

    protected override void SetupRecognizersForHandlersData()
    {
        // States not listed, such as the mount or mushrooms, get no recognizers when switched to.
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
    #endregion

    #region Public methods
    public void AddMovementGestureRecognizers()
    {
        movementRecognizer = new LongSwipeRecognizer();
        movementRecognizer.gestureRecognizedEvent += (r) => {
            // A zero delta, or the same normalized delta as last time, is skipped, so handlers
            // only hear about changes of direction.
            if (r.deltaTranslationNormalized != Vector2.zero && r.deltaTranslationNormalized != desiredMoveDirection)
            {
                desiredMoveDirection = r.deltaTranslationNormalized;
                // Each component is reduced to its sign: (0.6, -0.8) becomes (1, -1). Mathf.Sign
                // returns 1 for zero, so a swipe of (1, 0) becomes (1, 1).
                Vector2 normMoveDirection = new Vector2(Mathf.Sign(r.deltaTranslationNormalized.x), Mathf.Sign(r.deltaTranslationNormalized.y));
                InputManager.InputHandler.HandleMovementVector(normMoveDirection, InputName);
                // The swipe call gets the unrounded normalized direction, which the ground handler
                // compares with 0.4 to decide on a jump.
                InputManager.InputHandler.HandleSwipe(InputName, desiredMoveDirection);
            }
        };
        // When the swipe ends, the handler is reset; for the ground handler, that zeroes both axes
        // and the stored joystick y.
        movementRecognizer.gestureCompleteEvent += (r) => {
            InputManager.InputHandler.ResetHandler();
        };
        TouchKit.addGestureRecognizer(movementRecognizer);
        // This covers the full width and the lower 80% of the screen height, measured from the
        // origin.
        anyTouchRecognizer = new TKAnyTouchRecognizer(new TKRect(0f, 0f, Screen.width, Screen.height * 0.8f));
        TouchKit.addGestureRecognizer(anyTouchRecognizer);
    }
    protected override void RemoveGestureRecognizers()
    {
        // The base removes the tap recognizer, and this method removes the swipe and hold
        // recognizers.
        base.RemoveGestureRecognizers();
        if (movementRecognizer != null)
        {
            TouchKit.removeGestureRecognizer(movementRecognizer);
        }
        if (anyTouchRecognizer != null)
        {
            TouchKit.removeGestureRecognizer(anyTouchRecognizer);
        }
    }
    public override void HandleInputsOnUpdate()
    {
        // Only the hold recognizer is reported on each update; the swipe recognizer reports
        // through its events.
        InputManager.InputHandler.HandleAnyTouchOnUpdate(anyTouchRecognizer);
    }
    #endregion
}
