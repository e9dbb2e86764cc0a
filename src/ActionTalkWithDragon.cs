/*
 * Walks the viking to the action point and activates the flower dragon; offered only once the
 * dragon has woken up.
 */
using UnityEngine;
/*
Actions to talk with awake flower dragon
*/
public class ActionTalkWithDragon : ActivatableAction {
	public FlowerDragon dragon;
	public StayPoint actionPoint;

	void Start () {
		if (dragon == null) {
			dragon = FindObjectOfType<FlowerDragon>();
		}
		if (actionPoint == null) {
			// GameObject.Find searches the whole scene by name and returns the first active match.
			actionPoint = GameObject.Find("ActionPoint").GetComponent<StayPoint>();
		}
	}

	protected override void ExecuteAction () {
		base.ExecuteAction();
		actionPoint.WalkByAI(() => {
			dragon.Activate();	
		});
	}

	public override bool IsActionEnabledForInteraction () {
		if (LevelManager.ContainsFact(Fact.DragonWakedUp)) {
			return true;
		}
		return false;
	}
}
