/*
 * A command that switches the colliders on the chosen object through a SemicolliderSwitcher.
 */
using UnityEngine;
using System;
using System.Linq;

public class SwitchCollider : CommandAction {

	public Collider2D colliderToSwitch;
	public bool on;

    SemicolliderSwitcher switcher;

	void Awake () {
		// Every Collider2D on that GameObject is included, not just the assigned one.
		switcher = new SemicolliderSwitcher (colliderToSwitch.gameObject.GetComponents<Collider2D>().ToList ());
	}

	/// <summary>
	/// Public so that SwitchColliders can switch without the continuation chain.
	/// </summary>
	public void Switch () {
		switcher.Switch (on);
	}

	protected override void DoInternal (Action then)
	{
		Switch ();

		then ();
	}
}
