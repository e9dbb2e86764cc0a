/*
 * A command that continues after a span of game time.
 */
using UnityEngine;

public class WaitCommand : CommandAction {
	public float time;

	float startTime;

	System.Action then;

	protected override void DoInternal (System.Action then) {
		this.then = then;
		startTime = TimeManager.GameTime ();
	}

	void Update () {
		// Example: time 2 started at 10 continues on the first frame where game time is past 12.
		if (TimeManager.GameTime () > startTime + time) {
			if (then != null) {
				then ();
				// Cleared after the call so the continuation fires only once.
				then = null;
			}
		}
	}
}
