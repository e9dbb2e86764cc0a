/// <summary>
/// Adds no members; enter and exit events are inherited unchanged from StateMachineListener.
/// </summary>
public class PlayerTeleportExit : StateMachineListener
{
}
