/*
 * An action that activates an object, offered only while that object is assigned and Ready.
 */
using UnityEngine;

public class PredictedActivatableAction : ActivatableAction {
	public ActivatableObject objectToActivate;
    
    protected override void ExecuteAction ()
    {
        base.ExecuteAction();
        objectToActivate.Activate();
    }

	public override bool IsActionEnabledForInteraction ()
	{
		return objectToActivate != null && objectToActivate.Ready();
	}
}
