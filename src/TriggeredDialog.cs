/*
 * Starts the keyed dialog through the dialog script's once call when the grounded viking enters
 * while enabled and every child Condition holds, passing the result to onDialogTriggered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class TriggeredDialog : MonoBehaviour
{

	List<Condition> conditions;

	public string key;

	public event Action<string> onDialogTriggered;

	private void Awake ()
	{
		// Gathered once; with no conditions, All is true and the dialog starts.
		conditions = this.GetComponentsInMyChildren<Condition> ();
	}

	private void Update ()
	{
	}

	protected virtual void OnTriggerEnter2D ( Collider2D other )
	{
		if ( enabled && other.gameObject == SceneManager.viking && SceneManager.vikingGroundCheck.down.Collided() )
		{
			if ( conditions.All(c => c.Satisfied()) )
			{
				SceneManager.Dialogs.script.once(this.key, result =>
				{
					if(onDialogTriggered != null) onDialogTriggered(result);
				});
			}
		}
				
	}
}
