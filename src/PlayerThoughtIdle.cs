/// <summary>
/// Only a distinct type for one state; all behaviour comes from StateMachineListener.
/// </summary>
public class PlayerThoughtIdle : StateMachineListener
{
}
