/*
 * A command that makes the viking's AIController chase the target object for the given duration.
 */
using UnityEngine;

public class ChaseCommand : CommandAction {

	public GameObject target;
	public float duration;

	protected override void DoInternal (System.Action then) {
		SceneManager.viking.GetComponent<AIController>().Chase(target, duration);
	}
}
