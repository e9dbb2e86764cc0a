/*
 * A command that calls Switch on each SwitchCollider collected in Awake, each using its own on
 * flag, then continues.
 */
using UnityEngine;
using System.Linq;

public class SwitchColliders : CommandAction {

	protected override void DoInternal (System.Action then)
    {
		switchColliders.ForEach (sc => sc.Switch());

		then ();
	}

	System.Collections.Generic.List<SwitchCollider> switchColliders;

	void Awake () {
		switchColliders = GetComponentsInChildren<SwitchCollider> ().ToList ();
	}
}
