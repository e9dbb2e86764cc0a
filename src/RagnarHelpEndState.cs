/// <summary>
/// Adds no members; it gives one state a distinct type, and StateMachineListener raises its events.
/// </summary>
public class RagnarHelpEndState : StateMachineListener
{
}
