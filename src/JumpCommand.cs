/*
 * A command that calls the viking jump's Use and continues immediately, without waiting for the
 * jump to end.
 */
using UnityEngine;

public class JumpCommand : CommandAction {

	protected override void DoInternal (System.Action then) {
		var jump = SceneManager.viking.GetComponent<VikingJump>();

		jump.Use(0);

		then();
	}
}
