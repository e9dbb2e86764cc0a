/*
 * A condition that is satisfied when at least one child condition is satisfied; with no children
 * it is not.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Any : AggregateCondition
{
	protected override bool Aggregate(List<Condition> childs)
	{
		return childs.Any(vc => vc.Satisfied());
	}
}
