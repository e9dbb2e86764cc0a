/*
 * A command that records a checkpoint under a name and then continues.
 */
using UnityEngine;

public class CheckPointCommand : CommandAction {

	public string name;

	void Awake () {
		// An empty name falls back to the GameObject's name.
		if(string.IsNullOrEmpty(name)){
			name = gameObject.name;
		}
	}

	protected override void DoInternal (System.Action then) {
		Singleton<LevelManager>.Instance.OnCheckPoint (name, false);
		then ();
	}
}
