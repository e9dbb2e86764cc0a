// Stand-in for TouchKit's TKTouch: one finger (or the mouse) from Began to Ended.
using UnityEngine;

public class TKTouch
{
    public readonly int fingerId;
    public Vector2 position;
    public Vector2 deltaPosition;
    public TouchPhase phase;

    public TKTouch(int fingerId)
    {
        this.fingerId = fingerId;
    }

    public override string ToString()
    {
        return string.Format("TKTouch {0} {1} at {2}", fingerId, phase, position);
    }
}
