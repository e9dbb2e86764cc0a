/*
 * On viking entry, runs the keyed dialog once and invokes dialogEvent when its result equals
 * resultKey.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggeredActionDialog : TriggeredDialog
{
	public string resultKey;
	public UnityEvent dialogEvent;

	/// <summary>
	/// Replaces the base check entirely: no conditions, enabled flag or ground test apply here.
	/// </summary>
	protected override void OnTriggerEnter2D ( Collider2D other )
	{
		if (other.gameObject == SceneManager.viking)		
		{
			SceneManager.Dialogs.script.once(this.key, result => 
			{
				if (dialogEvent != null && result == resultKey) dialogEvent.Invoke();
			});
		}		
	}
}
