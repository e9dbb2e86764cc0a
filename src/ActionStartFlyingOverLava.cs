/*
 * Starts the platform flight over the lava: a tap saves a checkpoint, walks the viking to the
 * start point, then puts him on the floating platform while Ragnar trails the platform's shadow
 * and voices a thought. When the platform reports the flight finished, the viking walks to the
 * ending point through the right wall, which is disabled for that walk, and the finish is
 * recorded.
 */
using UnityEngine;

public class ActionStartFlyingOverLava : ActivatableAction {
	public StayPoint actionPoint;
	public StayPoint endingPoing;
	public Collider2D rightWallToDisable;
	public VikingFloatingPlatform platform;
	public Ragnar ragnar;
	public GameObject platformShadow;

	void Start () {
		if (actionPoint == null) {
			actionPoint = GameObject.Find("StartFlyPoint").GetComponent<StayPoint>();
		}
		platform.afterFlightFinished = PlatformAfterFlightFinished;
	}

	void PlatformAfterFlightFinished () {
		rightWallToDisable.enabled = false;
		endingPoing.WalkByAI(() => {
			LevelManager.SetFact(Fact.SigurdFinishedFlightToDragon, true);
			rightWallToDisable.enabled = true;
			// The after-flight checkpoint is saved only if the red knight has not already finished
			// his own flight.
			if (!LevelManager.ContainsFact(Fact.RedKnightFinishedFlightToDragon)) {
				Singleton<LevelManager>.Instance.OnCheckPoint("afterLavaFlight");
			}
		});
	}

	protected override void ExecuteAction () {
		Singleton<LevelManager>.Instance.OnCheckPoint("beforeLavaFlight", true);
		base.ExecuteAction();
		actionPoint.WalkByAI(() => {
			platform.FloatedObject = SceneManager.viking;
			ragnar.SetAcceleration(5);
			ragnar.followTarget = platformShadow;
			SceneManager.ragnar.GetComponent<ThinkingCharacter>().Think(Thoughts.LAVA, then: () => {
				platform.OffsetCamera(.3f);
				ragnar.ResetAcceleration();
				ragnar.followTarget = SceneManager.viking;
			});
			// The base call switched these colliders off; they come back once the viking reaches
			// the start point.
			if (collidersToDisable != null) {
				collidersToDisable.ForEach(coll => {coll.enabled = true; });
			}
		});
	}

	public override bool IsActionEnabledForInteraction () {
		// Offered after the boulder rolled out, until the flight is done, and only while the
		// platform is parked.
		if (LevelManager.ContainsFact(Fact.BowlderRolledOut) && !LevelManager.ContainsFact(Fact.SigurdFinishedFlightToDragon) && platform.platformState == PlatformState.Parked) {
			return true;
		}
		return false;
	}
}
