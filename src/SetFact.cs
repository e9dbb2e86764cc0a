/*
 * A command that sets a fact on or off, locally or globally, then continues.
 */
using UnityEngine;

public class SetFact : CommandAction {

    public Fact fact;
	public bool on;
	public bool global;

	void Switch(bool on) {
		LevelManager.SetFact (fact, on, global);
	}

    protected override void DoInternal (System.Action then) 
    {
        Switch(on);
        then();
    }
}
