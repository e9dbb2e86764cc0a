/*
 * A command that walks the viking to a start point, starts the ladder climb and holds its
 * continuation until the ladder is released.
 */
using UnityEngine;

public class LadderAutoClimb : CommandAction {

	public Ladder ladderToClimb;
	public bool climbUp;
	public StayPoint startClimbPoint;

	/// <summary>
	/// Set while this command's climb is in progress, so releases outside its own climb are
	/// ignored.
	/// </summary>
	bool active;

	System.Action then;

	// Use this for initialization
	void Start () {
		LadderControl l = SceneManager.ladderControl;
		if (l != null) {
			// If no ladder control exists at Start, this command never sees a release.
			l.onLadderReleased += OnLadderReleased;
		}
	}

	void OnLadderReleased () {
		if (!active) {
			return;
		}
		// Cleared before the continuation runs, so a chain that starts this command again is not
		// immediately undone.
		active = false;
		LevelManager.SetFact (Fact.OnLadder, false, false);

		then ();

	}

	protected override void DoInternal (System.Action then)
	{	
		active = true;
		this.then = then;
		startClimbPoint.WalkByAI(() => {
			// Direction 1 climbs up and -1 climbs down.
			ladderToClimb.ClimbDirection = climbUp ? 1 : -1;
			ladderToClimb.Activate();
			LevelManager.SetFact(Fact.OnLadder, true, false);
		});
	}
}
