/*
 * When activated, opens the level selection dialogue through the dialog script and always reports
 * success.
 */
using UnityEngine;

public class LevelChooseDialog : ActivatableObject
{
	private const string DIALOG_KEY = "selectLevel";

	protected override ActivationResult ActivateInternal()
	{
		SceneManager.Dialogs.script.many(DIALOG_KEY);
	    return ActivationResult.Successful;
	}
}
