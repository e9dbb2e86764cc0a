/*
 * Point-and-click touch input: configuration first creates a touch-anywhere recognizer, then runs
 * the base setup, which finds UICamera, adds the tap recognizer and builds the handler table.
 * After that it attaches a second tap listener that shows a pointer marker on the movement panel.
 * Each update passes the touch-anywhere recognizer and this source's name to the current handler.
 * The order of these steps matters, because the table and the extra listener both refer to
 * recognizers that must already exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointAndClickInputSourceStrategy : InputSourceStrategy
{
    #region Private fields
    private TKAnyTouchRecognizer anyTouchRecognizer;

    #endregion

    #region Constructor 

    public PointAndClickInputSourceStrategy() : base()
    {
        InputName = InputSourcesName.PointAndClickInput;
    }

    #endregion

    #region Private methods
    private void AddAnyTouchRecognizer()
    {
        // The rectangle starts at the origin, covers the full screen width and 80% of the height,
        // and takes its size from Screen when this runs.
        anyTouchRecognizer = new TKAnyTouchRecognizer(new TKRect(0f, 0f, Screen.width, Screen.height * 0.8f));
        TouchKit.addGestureRecognizer(anyTouchRecognizer);
    }

    #endregion

    #region Overridden methods

    public override void ConfigureInputSources()
    {
        // This must come before the base call, because SetupRecognizersForHandlersData puts
        // anyTouchRecognizer into the table and would otherwise store null.
        AddAnyTouchRecognizer();
        base.ConfigureInputSources(); 
        // The base call creates tapRecognizer, so this listener can only be attached afterwards;
        // it draws feedback alongside the base tap listener.
        tapRecognizer.gestureRecognizedEvent += (r) => {
            // No marker appears while either pause flag is on or when the tap started over a menu
            // or inventory button.
            if (!TimeManager.partialPause.On && !TimeManager.isPaused && !IsTappedOnUIButtons(r.startTouchLocation()))
            {
                var tapPositionPointer = PoolManager.GetGameObject("UI/TapPositionPointer/TapPositionPointer");
                // Passing false keeps the pooled pointer's local values, so its position is set in
                // the panel's own space.
                tapPositionPointer.transform.SetParent(Singleton<UIManager>.Instance.MovementPanel.transform, false);
                // The current touch location is converted to viewport fractions and scaled by the
                // canvas size; on a 1920x1080 canvas, viewport (0.5, 0.25) gives an anchored
                // position of (960, 270).
                Vector2 tapPositionInFractions = uiCamera.ScreenToViewportPoint(r.touchLocation());
                var canvasSizeDelta = Singleton<UIManager>.Instance.UIMainCanvas.GetComponent<RectTransform>();
                Vector2 tapPosition = new Vector2(canvasSizeDelta.sizeDelta.x * tapPositionInFractions.x, canvasSizeDelta.sizeDelta.y * tapPositionInFractions.y);
                tapPositionPointer.GetComponent<RectTransform>().anchoredPosition = tapPosition;
                tapPositionPointer.GetComponent<TapPositionPointerUI>().FireTapAnimation();
            }
        };
    }

    protected override void SetupRecognizersForHandlersData()
    {
        // Every state listed has at least one recognizer; the flying platform uses only the hold
        // recognizer, and the ground state uses both tap and hold.
        recognizersForStrategy = new Dictionary<PlayerHandlerName, List<TKAbstractGestureRecognizer>>{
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
                    tapRecognizer,
                    anyTouchRecognizer
                }
            },
            {PlayerHandlerName.PlayerOnLadder,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            },
            { PlayerHandlerName.PlayerOnRope,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            },
            { PlayerHandlerName.SomeCharacterThinking,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            },
            { PlayerHandlerName.PlayerOnMushrooms,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            },
            { PlayerHandlerName.PlayerOnMount,
                new List<TKAbstractGestureRecognizer> {
                    tapRecognizer
                }
            }
        };
    }

    public override void HandleInputsOnUpdate()
    {
        // This runs on every update whatever the handler is; handlers that do not override these
        // methods ignore the calls.
        InputManager.InputHandler.HandleAnyTouchOnUpdate(anyTouchRecognizer);
        InputManager.InputHandler.HandleOnUpdate(InputName);
    }
    protected override void RemoveGestureRecognizers()
    {
        // The base removes the tap recognizer, and this method then removes the hold recognizer as
        // well.
        base.RemoveGestureRecognizers();
        if (anyTouchRecognizer != null)
        {
            TouchKit.removeGestureRecognizer(anyTouchRecognizer);
        }
    }
    #endregion 
}
