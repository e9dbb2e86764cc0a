/*
 * Turns one touch that starts inside a frame spanning the full screen width and 80% of its height
 * into a virtual joystick. touchesBegan records the start point and shows the movement circle
 * there. touchesMoved converts the touch's offset from that point into joystickDirection, with
 * each axis in -1..1. touchesEnded raises the completion event and hides the circle. State moves
 * from Possible to Began on touch down, to RecognizedAndStillRecognizing on the first accepted
 * move, and to FailedOrEnded once no tracked touch remains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JoystickRecognizer : TKAbstractGestureRecognizer
{
    public event Action<JoystickRecognizer> gestureRecognizedEvent;
    public event Action<JoystickRecognizer> gestureCompleteEvent;
    public Vector2 deltaTranslation;
    public Vector2 joystickDirection;
    public CircleCollider2D joystickCollider;

    public Vector2 beginLocation;

    internal override void fireRecognizedEvent()
    {
        if (gestureRecognizedEvent != null)
            gestureRecognizedEvent(this);
    }

    internal override bool touchesBegan(List<TKTouch> touches)
    {		
        // The frame is rebuilt on every touch down, so it follows the current screen size.
        boundaryFrame = new TKRect(0, 0, Screen.width, Screen.height * 0.8f);

		// Only the first touch in the list is tracked, and no touch starts the joystick while the
		// game is fully or partially paused.
		if (state == TKGestureRecognizerState.Possible && isTouchWithinBoundaryFrame (touches [0]) && !TimeManager.isPaused && !TimeManager.partialPause.On)
        {
            _trackingTouches.Add(touches[0]);
            // Every later offset is measured from this point.
            beginLocation = touchLocation();
            state = TKGestureRecognizerState.Began;

            ShowMovementCircle(beginLocation);
        }
		
        return false;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.Began || state == TKGestureRecognizerState.RecognizedAndStillRecognizing)
        {
            // A touch farther than the collider's horizontal extent is ignored, so
            // joystickDirection keeps its last accepted value rather than saturating.
            float deltaTranslationFromStartInCm = Vector2.Distance(touches[0].position, beginLocation) / TouchKit.instance.ScreenPixelsPerCm;

            if (deltaTranslationFromStartInCm <= joystickCollider.bounds.extents.x)
            {
                OnTouchesMoved (touches [0]);
            }
            
        }
    }

    private void OnTouchesMoved(TKTouch touch)
    {
        deltaTranslation = touch.position - beginLocation;

        // The horizontal ratio is clamped and passed through tan(r·0.4π), so it grows faster than
        // linearly; r = 0.5 gives tan(0.2π) ≈ 0.73, and r = 0.625 already gives 1.
        float joystickDirectionX = deltaTranslation.x / joystickCollider.radius;
        joystickDirectionX = Mathf.Clamp(joystickDirectionX, -0.99f, 0.99f);
        joystickDirectionX = Mathf.Tan(joystickDirectionX * Mathf.PI * 0.4f);
        // The vertical axis stays linear and reaches 1 only at a full radius of offset.
        float joystickDirectionY = deltaTranslation.y / joystickCollider.radius;

        joystickDirection = new Vector2(Mathf.Clamp(joystickDirectionX, -1.0f, 1.0f), Mathf.Clamp(joystickDirectionY, -1.0f, 1.0f));
        state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
    }

    private bool CheckJoystickPosition()
    {
        float deltaTranslationFromStart = Vector2.Distance(touchLocation(), beginLocation);

        if (deltaTranslationFromStart > joystickCollider.radius / 10.0f)
        {
            deltaTranslation = touchLocation() - beginLocation;
            return true;
        }

        deltaTranslation = Vector2.zero;
        return false;
    }
			
    internal override void touchesEnded(List<TKTouch> touches)
    {
        for (int i = 0; i < touches.Count; i++)
        {
            // Only touches that have ended or were cancelled stop being tracked.
            if (touches [i].phase == TouchPhase.Ended || touches [i].phase == TouchPhase.Canceled)
            {
                _trackingTouches.Remove(touches[i]);
            }
        }

        // While another tracked touch remains, the gesture stays active and nothing is reset.
        if (_trackingTouches.Count > 0)
        {
            state = TKGestureRecognizerState.RecognizedAndStillRecognizing;

            return;
        }

        // A touch that went down and lifted without an accepted move never reached
        // RecognizedAndStillRecognizing, so it ends without a completion event.
        if (state == TKGestureRecognizerState.RecognizedAndStillRecognizing && gestureCompleteEvent != null)
        {
            gestureCompleteEvent(this);
        }

        HideMovementCircle();
        // Clearing the direction makes readers see a centred joystick once the gesture is over.
        joystickDirection = Vector3.zero;
        state = TKGestureRecognizerState.FailedOrEnded;
    }

    private void ShowMovementCircle(Vector2 worldPosition)
    {
        // The UI camera is looked up by object name on every show.
        Camera canvasCamera = GameObject.Find("UICamera").GetComponent<Camera>();

        // The touch's screen position is mapped into the UI camera's world space so the circle
        // appears under the finger.
        Vector2 canvasPosition = canvasCamera.ScreenToWorldPoint(worldPosition);

        Singleton<UIManager>.Instance.MovementPanel.movementArea.transform.position = canvasPosition;
        Singleton<UIManager>.Instance.MovementPanel.Show();
    }

    private void HideMovementCircle()
    {
        Singleton<UIManager>.Instance.MovementPanel.Hide();
    }
}
