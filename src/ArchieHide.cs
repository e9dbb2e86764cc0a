/// <summary>
/// Adds nothing to StateMachineListener; only inherited behaviour remains here.
/// </summary>
public class ArchieHide : StateMachineListener
{
}
