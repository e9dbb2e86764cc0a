/*
 * A condition satisfied only when an item script is assigned and reports Ready.
 */
using UnityEngine;

public class CheckItemOnField : Condition {
    public ItemInitScript itemScript;

    public override bool Satisfied()
	{
		if (itemScript == null)
		{
			return false;
		}

		return itemScript.Ready();
    }
}
