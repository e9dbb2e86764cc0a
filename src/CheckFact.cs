/*
 * A condition checking whether a level fact is present, matching it against the expected on flag.
 */
using UnityEngine;

public class CheckFact : Condition {

    public Fact fact;
	public bool on;

    public override bool Satisfied()
	{
        return LevelManager.ContainsFact(fact) == on;
    }

	/// <summary>
	/// Editor context-menu helpers that set the fact on or off, with global passed as false.
	/// </summary>
	[ContextMenu("Set fact on")]
	void SetOn () {
		LevelManager.SetFact (fact, true, false);
	}

	[ContextMenu("Set fact off")]
	void SetOff () {
		LevelManager.SetFact (fact, false, false);
	}
}
