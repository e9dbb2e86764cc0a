/*
 * Runs the effect when DialogManager reports a result equal to dialogResult, either immediately or
 * once the dialog finishes.
 */
using UnityEngine;

public class OnDialogResult : Trigger
{
	public string dialogResult;

	public bool waitForDialogEnd = true;

	void Start ()
	{
		DialogManager.onResultEvent += DialogManager_OnResultEvent;
	}

	void DialogManager_OnResultEvent (string result)
	{
		if (result == dialogResult) {
			if (!waitForDialogEnd) {
				effect.Run ().Done ();
			} else {
				DialogManager.WaitUntilDialogFinished ().Then (() => {
					effect.Run ().Done ();
				});
			}
		}
	}

	/// <summary>
	/// The event is static, so the handler is removed here when this object is destroyed.
	/// </summary>
	protected void OnDestroy ()
	{
		DialogManager.onResultEvent -= DialogManager_OnResultEvent;
	}
	
}
