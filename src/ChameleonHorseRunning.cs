/// <summary>
/// Subclasses StateMachineListener without adding anything of its own.
/// </summary>
public class ChameleonHorseRunning : StateMachineListener
{
}
