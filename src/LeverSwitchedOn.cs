/// <summary>
/// Adds nothing to StateMachineListener; it only gives one state a distinct type.
/// </summary>
public class LeverSwitchedOn : StateMachineListener
{
}
