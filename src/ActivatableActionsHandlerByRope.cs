/*
 * An actions handler shown while the viking is alive, time is not partially paused, the fact
 * conditions pass and the trigger rope is held by the given rope controller.
 */
using UnityEngine;
using System.Linq;

public class ActivatableActionsHandlerByRope : ActivatableActionsHandlerBase {
    public SimpleRopeControl ropeController;
	public Rope triggerRope;

	protected override bool IsVisible()
	{
		// This replaces the base check entirely, so the controls-lock test is not applied here.
		if (SceneManager.viking.GetComponent<VikingDeath> ().alive 
			&& !TimeManager.partialPause.On 
			&& visibilityConditions.All(c => c.satisfied())){ 
			return triggerRope.onRopeController == ropeController;
		}
		return false; 
	}
}
