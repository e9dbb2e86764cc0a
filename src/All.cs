/*
 * A condition that is satisfied only when every child condition is satisfied; with no children it
 * is satisfied.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class All : AggregateCondition
{
	protected override bool Aggregate(List<Condition> childs)
	{
		return childs.All(vc => vc.Satisfied());
	}
}
