/*
 * A base for conditions that combine the results of child Conditions through a subclass's
 * Aggregate rule.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AggregateCondition : Condition
{
	public List<Condition> children;

	protected abstract bool Aggregate(List<Condition> childs);

	void FindChilds () {
		children = this.GetComponentsInMyChildren<Condition> ();
	}
	
	public override bool Satisfied()
	{
		// Children are searched lazily; if the search finds none, it runs again on every call.
		if (children == null || children.Count == 0)
		{
			FindChilds ();
		}
		return Aggregate(children);
	}
}
