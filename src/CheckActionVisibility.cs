/*
 * A condition that holds when the action's visibility equals the expected visible flag.
 */
using UnityEngine;

public class CheckActionVisibility : Condition
{
	public ActivatableAction action;
	public bool visible;

    public override bool Satisfied()
	{
		return action.IsVisible == visible;
	}
}
