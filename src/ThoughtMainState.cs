/// <summary>
/// Adds nothing to StateMachineListener; it exists so GetBehaviour can find this state.
/// </summary>
public class ThoughtMainState : StateMachineListener
{
}
