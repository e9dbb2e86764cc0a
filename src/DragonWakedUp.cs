/// <summary>
/// An empty subclass whose behaviour is all from StateMachineListener.
/// </summary>
public class DragonWakedUp : StateMachineListener
{
}
