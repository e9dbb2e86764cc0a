/// <summary>
/// Empty subclass; it gives one state its own type to be found by GetBehaviour.
/// </summary>
public class PlayerThoughtOff : StateMachineListener
{
}
