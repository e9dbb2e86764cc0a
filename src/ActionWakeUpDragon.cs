/*
 * Walks the viking to the action point and activates the flower dragon to wake it. Offered only
 * while the horn is in the inventory and the dragon is neither waking nor awake.
 */
using UnityEngine;

public class ActionWakeUpDragon : ActivatableAction {
	public StayPoint actionPoint;
	public FlowerDragon dragon;

	void Start () {
		if (actionPoint == null) {
			actionPoint = GameObject.Find("ActionPoint").GetComponent<StayPoint>();
		}
		if (dragon == null) {
			dragon = FindObjectOfType<FlowerDragon>();
		}
	}

	protected override void ExecuteAction () {
		base.ExecuteAction();
		actionPoint.WalkByAI(() => {
			dragon.Activate();	
		});
	}

	public override bool IsActionEnabledForInteraction () {
		if (SceneManager.inventory.Contains(ItemName.HORN) && !LevelManager.ContainsFact(Fact.DragonWakedUp) && !LevelManager.ContainsFact(Fact.DragonWakingUp)) {
			return true;
		}
		return false;
	}
}
