/// <summary>
/// Only inherits StateMachineListener; this type adds no further code.
/// </summary>
public class CloudOpening : StateMachineListener
{
}
