/*
 * A condition that is satisfied when any child condition cached in Awake is satisfied. The loop
 * stops at the first match, and an empty array gives false.
 */
using UnityEngine;

public class CheckChildVisibilityConditionsOr : Condition {
	Condition[] visibilityCondition;

	void Awake () {
		visibilityCondition = this.GetComponentsInMyChildren<Condition> ().ToArray();
	}

	public override bool Satisfied()
	{
		for (int i = 0; i < visibilityCondition.Length; i++) {
			if (visibilityCondition[i].Satisfied ()) {
				return true;
			}
		}
		return false;
	}
}
