/*
 * A condition comparing whether the dialog key is in the used-dialogs state against the expected
 * flag.
 */
using UnityEngine;
using System.Linq;

public class CheckDialogUsed : Condition {
	public string key;
	public bool used;

	public override bool Satisfied()
	{
		return SceneManager.Dialogs.script.state.usedDialogs.Contains(key) == used;
	}
}
