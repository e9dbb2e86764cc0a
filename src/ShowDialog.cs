/*
 * A command that shows a dialog by key, handing its continuation to the dialog script's many call
 * as the finish argument.
 */
using UnityEngine;

public class ShowDialog : CommandAction {

	public string dialogKey;
	protected override void DoInternal (System.Action then) {
		var script = SceneManager.Dialogs.script;
		var key = dialogKey;
		var finish = then;
		script.many (key, null, null, finish);
	}
}
