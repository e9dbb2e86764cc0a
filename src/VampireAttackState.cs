/// <summary>
/// Empty subclass: it only tags one state with a distinct type to be found by GetBehaviour.
/// </summary>
public class VampireAttackState : StateMachineListener
{
}
