/*
 * Activation runs the bowlderWall dialog through the shared dialog script's once call and reports
 * success.
 */
using UnityEngine;

public class BowlderDialog : ActivatableObject
{
	protected override ActivationResult ActivateInternal()
	{		
		SceneManager.Dialogs.script.once("bowlderWall");
		return ActivationResult.Successful;
	}
}
