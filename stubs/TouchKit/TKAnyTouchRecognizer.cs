// Stand-in for TouchKit's TKAnyTouchRecognizer: RecognizedAndStillRecognizing while a touch that began in the frame stays in it, back to Possible when it ends or leaves.
using System.Collections.Generic;

public class TKAnyTouchRecognizer : TKAbstractGestureRecognizer
{
    public TKAnyTouchRecognizer(TKRect frame)
    {
        boundaryFrame = frame;
    }

    internal override bool touchesBegan(List<TKTouch> touches)
    {
        foreach (var t in touches)
        {
            if (!isTouchWithinBoundaryFrame(t)) continue;
            startTracking(t);
            state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
        }
        return _trackingTouches.Count > 0;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {
        foreach (var t in touches)
            if (!isTouchWithinBoundaryFrame(t)) _trackingTouches.Remove(t);
        if (_trackingTouches.Count == 0) state = TKGestureRecognizerState.FailedOrEnded;
    }

    internal override void touchesEnded(List<TKTouch> touches)
    {
        foreach (var t in touches) _trackingTouches.Remove(t);
        if (_trackingTouches.Count == 0) state = TKGestureRecognizerState.FailedOrEnded;
    }

    internal override void fireRecognizedEvent()
    {
        // Callers poll state instead of listening.
    }
}
