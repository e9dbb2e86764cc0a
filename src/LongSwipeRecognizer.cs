/*
 * Tracks one touch and reports it as a series of discrete swipe steps. Each time the touch is at
 * least 0.5 cm from the last step point, it sets deltaTranslation and its normalized direction,
 * marks the gesture as recognized, and moves the step point to the current location. touchesEnded
 * raises the completion event only if at least one step was recognized, then clears the direction
 * and ends the gesture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LongSwipeRecognizer : TKAbstractGestureRecognizer
{
    public event Action<LongSwipeRecognizer> gestureRecognizedEvent;
    public event Action<LongSwipeRecognizer> gestureCompleteEvent;
    public Vector2 deltaTranslation;
    public Vector2 deltaTranslationNormalized;
    public float deltaTranslationCm;
    /// <summary>
    /// Minimum distance between step points, in centimetres of screen.
    /// </summary>
    private float minDistanceToSwipeCm = 0.5f;
    private float totalDeltaMovementInCm;
    private Vector2 previousLocation;

    internal override void fireRecognizedEvent()
    {
        if (gestureRecognizedEvent != null)
            gestureRecognizedEvent(this);
    }

    internal override bool touchesBegan(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.Possible)
        {
            _trackingTouches.Add(touches[0]);
            // The first step is measured from where the touch went down.
            previousLocation = touchLocation();
            // Cleared on each touch down.
            totalDeltaMovementInCm = 0;
            state = TKGestureRecognizerState.Began;
        }

        return false;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.Began || state == TKGestureRecognizerState.RecognizedAndStillRecognizing)
        {
            totalDeltaMovementInCm += deltaTranslationCm;

            if (CheckSwipeDelta())
            {
                // The direction is updated only on an accepted step, so smaller moves leave the
                // previous direction in place.
                deltaTranslationNormalized = deltaTranslation.normalized;
                state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
            }
        }
    }

    private bool CheckSwipeDelta()
    {
        Vector2 currentLocation = touchLocation();
        // Distance is taken from the last step point, not from the previous frame, so slow moves
        // add up. At 50 px/cm, a 20 px move gives 0.4 cm and is rejected. A further 15 px makes 35
        // px, which is 0.7 cm and is accepted.
        deltaTranslation = currentLocation - previousLocation;

        deltaTranslationCm = deltaTranslation.magnitude / TouchKit.instance.ScreenPixelsPerCm;

        if (Math.Abs(deltaTranslationCm) >= minDistanceToSwipeCm)
        {
            // Moving the step point only on success lets rejected moves keep adding up toward the
            // next step.
            previousLocation = currentLocation;
            return true;
        }

        return false;
    }
			
    internal override void touchesEnded(List<TKTouch> touches)
    {
        for (int i = 0; i < touches.Count; i++)
        {
            if (touches [i].phase == TouchPhase.Ended || touches [i].phase == TouchPhase.Canceled)
            {
                _trackingTouches.Remove (touches [i]);
            }
        }

        // While another tracked touch remains, the gesture stays active and is not reset.
        if (_trackingTouches.Count > 0)
        {
            state = TKGestureRecognizerState.RecognizedAndStillRecognizing;

            return;
        }

        // A touch that never produced a step ends without a completion event.
        if (state == TKGestureRecognizerState.RecognizedAndStillRecognizing && gestureCompleteEvent != null)
        {
            gestureCompleteEvent(this);
        }

        deltaTranslationNormalized = Vector3.zero;
        state = TKGestureRecognizerState.FailedOrEnded;
    }
}
