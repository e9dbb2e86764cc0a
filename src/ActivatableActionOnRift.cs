/*
Jump over the rift
*/

using UnityEngine;

public class ActivatableActionOnRift : ActivatableAction {
	public StayPoint jumpPoint;
	public StayPoint jumpTargetPoint;

	void Start () {
		if (jumpPoint == null) {
			jumpPoint = GameObject.Find("JumpPoint").GetComponent<StayPoint>();
		}
		if (jumpTargetPoint == null) {
			jumpTargetPoint = GameObject.Find("JumpTargetPoint").GetComponent<StayPoint>();
		}
	}

	protected override void ExecuteAction () {
		// Setting SigurdFallToRift here turns IsActionEnabledForInteraction false, so the jump is
		// not offered again.
		LevelManager.SetFact(Fact.SigurdFallToRift, true);
		Singleton<LevelManager>.Instance.OnCheckPoint("beforeRiftJump");
		// Widens the axe actions handler's show distance to 6 before the jump.
		GameObject.Find("AxeActionsHandler").GetComponent<ActivatableActionsHandler>().distanceToShow = 6f;
		base.ExecuteAction();
		jumpPoint.WalkByAI(() => {
			SceneManager.viking.GetComponent<VikingJump>().Use(0);
			jumpTargetPoint.WalkByAI();
		});
	}

	public override bool IsActionEnabledForInteraction () {
		// Offered after Sigurd has thought about the rift, before he fell into it, and only if the
		// tree was not cut.
		if (LevelManager.ContainsFact(Fact.SigurdThinkAboutRift) && !LevelManager.ContainsFact(Fact.SigurdFallToRift) && !LevelManager.ContainsFact(Fact.SigurdCuttedTree)) {
			return true;
		}
		return false;
	}
}
