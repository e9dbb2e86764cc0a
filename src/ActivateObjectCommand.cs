/*
 * A command that activates the assigned target and then continues at once.
 */
using UnityEngine;

public class ActivateObjectCommand : CommandAction {
	public Activatable target;

	protected override void DoInternal (System.Action then) 
	{
		target.Activate ();
		then();
	}
}
