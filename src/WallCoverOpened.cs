/// <summary>
/// Adds no members; a script finds this state by its type and subscribes to its inherited events.
/// </summary>
public class WallCoverOpened : StateMachineListener
{
}
