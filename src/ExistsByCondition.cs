/*
 * Keeps its object only when every Condition found among its children is satisfied.
 */
using System.Collections.Generic;
using System.Linq;

public class ExistsByCondition : ExistsDependingOnStory 
{
	public List<Condition> conditions;

	void FindConditions ()
	{
		conditions = this.GetComponentsInMyChildren<Condition> ();
	}

	protected override bool Exists ()
	{
		// An empty list is refilled from the children on each call; with no conditions at all, All
		// returns true and the object stays.
		if (conditions == null || conditions.Count == 0) FindConditions ();

		return conditions.All(c => c.Satisfied());
	}
}
