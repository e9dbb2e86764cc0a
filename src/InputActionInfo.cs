using UnityEngine;

/// <summary>
/// An input action as CustomInput reports it; taps and clicks carry their screen position.
/// </summary>
public class InputActionInfo
{
    public readonly InputAxises action;
    public readonly Vector2? actionPosition;

    public InputActionInfo(InputAxises action, Vector2? actionPosition)
    {
        this.action = action;
        this.actionPosition = actionPosition;
    }
}
