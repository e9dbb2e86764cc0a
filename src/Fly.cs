/// <summary>
/// Adds no members; an animator state gets this type so scripts can find it, and its enter and exit
/// events come from StateMachineListener.
/// </summary>
public class Fly : StateMachineListener
{
}
