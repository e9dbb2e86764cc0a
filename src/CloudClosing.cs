/// <summary>
/// No members of its own; everything comes from StateMachineListener.
/// </summary>
public class CloudClosing : StateMachineListener
{
}
