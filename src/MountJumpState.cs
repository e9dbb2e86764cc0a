/// <summary>
/// A bodiless subclass: GetBehaviour finds the state by this type and subscribes to its inherited
/// events.
/// </summary>
public class MountJumpState : StateMachineListener
{
}
