/// <summary>
/// Adds nothing; a script finds this state by its type and hooks its inherited events.
/// </summary>
public class RagnarCrash : StateMachineListener
{
}
