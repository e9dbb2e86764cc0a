// Stand-in for TouchKit's TKTapRecognizer: a touch that ends within the time limit (seconds) without moving beyond the limit (centimetres).
using System;
using System.Collections.Generic;
using UnityEngine;

public class TKTapRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKTapRecognizer> gestureRecognizedEvent;

    private readonly float _maxDurationForTapConsideration;
    private readonly float _maxDeltaMovementForTapConsideration;
    private float _touchBeganTime;

    public TKTapRecognizer(float maxDurationForTapConsideration, float maxDeltaMovementForTapConsideration)
    {
        _maxDurationForTapConsideration = maxDurationForTapConsideration;
        _maxDeltaMovementForTapConsideration = maxDeltaMovementForTapConsideration;
    }

    /// <summary>
    /// Only the first touch of the batch counts, and one tap completes the gesture; the library's
    /// recognizer also supports required tap and touch counts.
    /// </summary>
    internal override bool touchesBegan(List<TKTouch> touches)
    {
        if (state != TKGestureRecognizerState.Possible || !isTouchWithinBoundaryFrame(touches[0])) return false;
        startTracking(touches[0]);
        _touchBeganTime = Time.unscaledTime;
        state = TKGestureRecognizerState.Began;
        return true;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {
        if (state != TKGestureRecognizerState.Began) return;
        float movedCm = Vector2.Distance(touchLocation(), startTouchLocation()) / TouchKit.instance.ScreenPixelsPerCm;
        if (movedCm > _maxDeltaMovementForTapConsideration) state = TKGestureRecognizerState.FailedOrEnded;
    }

    internal override void touchesEnded(List<TKTouch> touches)
    {
        if (state != TKGestureRecognizerState.Began) return;
        float movedCm = Vector2.Distance(touchLocation(), startTouchLocation()) / TouchKit.instance.ScreenPixelsPerCm;
        bool quick = Time.unscaledTime - _touchBeganTime <= _maxDurationForTapConsideration;
        state = quick && movedCm <= _maxDeltaMovementForTapConsideration
            ? TKGestureRecognizerState.Recognized
            : TKGestureRecognizerState.FailedOrEnded;
    }

    internal override void fireRecognizedEvent()
    {
        if (gestureRecognizedEvent != null) gestureRecognizedEvent(this);
    }
}
