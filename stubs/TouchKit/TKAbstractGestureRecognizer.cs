// Stand-in for TouchKit's gesture recognizer base: tracked touches, state (Recognized states fire the event; end states reset to Possible) and the boundary frame.
using System.Collections.Generic;
using UnityEngine;

public abstract class TKAbstractGestureRecognizer
{
    internal List<TKTouch> _trackingTouches = new List<TKTouch>();
    // Touches outside this frame are ignored by recognizers that check it; null means the whole screen.
    public TKRect? boundaryFrame;
    private TKGestureRecognizerState _state = TKGestureRecognizerState.Possible;
    private Vector2 _startTouchLocation;

    public TKGestureRecognizerState state
    {
        get { return _state; }
        set
        {
            _state = value;
            if (value == TKGestureRecognizerState.Recognized || value == TKGestureRecognizerState.RecognizedAndStillRecognizing)
                fireRecognizedEvent();
            if (value == TKGestureRecognizerState.Recognized || value == TKGestureRecognizerState.FailedOrEnded)
                reset();
        }
    }

    internal void reset()
    {
        _state = TKGestureRecognizerState.Possible;
        _trackingTouches.Clear();
    }

    public bool isTouchWithinBoundaryFrame(TKTouch touch)
    {
        return !boundaryFrame.HasValue || boundaryFrame.Value.contains(touch.position);
    }

    // The mean position of the tracked touches.
    public Vector2 touchLocation()
    {
        if (_trackingTouches.Count == 0) return _startTouchLocation;
        var sum = Vector2.zero;
        foreach (var t in _trackingTouches) sum += t.position;
        return sum / _trackingTouches.Count;
    }

    // Where the touches were when tracking began.
    public Vector2 startTouchLocation()
    {
        return _startTouchLocation;
    }

    protected void startTracking(TKTouch touch)
    {
        if (_trackingTouches.Count == 0) _startTouchLocation = touch.position;
        _trackingTouches.Add(touch);
    }

    internal abstract bool touchesBegan(List<TKTouch> touches);

    internal virtual void touchesMoved(List<TKTouch> touches)
    {
    }

    internal virtual void touchesEnded(List<TKTouch> touches)
    {
    }

    internal abstract void fireRecognizedEvent();
}
