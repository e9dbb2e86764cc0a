/*
 * Raises the onActivate event set in the inspector, then lets the base item activation decide the
 * result.
 */
using UnityEngine;
using UnityEngine.Events;

public class ActionItem : ItemInitScript 
{
	public UnityEvent onActivate;
	
	protected override ActivationResult ActivateInternal()
	{
	    onActivate.Invoke();
		return base.ActivateInternal();
	}
}
