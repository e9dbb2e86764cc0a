/// <summary>
/// A bodiless subclass: it gives one state a distinct type, and its enter and exit events are
/// inherited.
/// </summary>
public class SigurdCloneStandUp : StateMachineListener
{
}
