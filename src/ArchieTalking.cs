/// <summary>
/// An empty StateMachineListener subclass, a distinct type with no members.
/// </summary>
public class ArchieTalking : StateMachineListener
{
}
