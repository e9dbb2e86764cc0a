/*
 * Plays the boss's hit trigger on a rock strike and, if a dead dialog is set, shows it once.
 */
using UnityEngine;

public class ArmyBoss : MonoBehaviour
{
	public void GetHittedByRock()
	{
		base.GetComponent<Animator>().SetTrigger("Hitted");
		if (this.deadDialog != string.Empty)
		{
			SceneManager.Dialogs.script.once(this.deadDialog, null, null);
		}
	}

	public string deadDialog;
}
