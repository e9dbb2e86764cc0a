/// <summary>
/// Declares no members, so it acts exactly as StateMachineListener does.
/// </summary>
public class BonfireExtinguish : StateMachineListener
{
}
