/*
 * A command that invokes a UnityEvent and continues once Invoke returns.
 */
using UnityEngine;

public class UnityEventCommand : CommandAction
{
	public UnityEngine.Events.UnityEvent command;
	protected override void DoInternal(System.Action then)
    {
		command.Invoke ();
		then();
    }
}
