/*
 * Walks the viking to the lever's action point and then activates the switcher; the lever stays
 * offered until the door-lever fact is set.
 */
using UnityEngine;

public class ActionSwitchLever : ActivatableAction {
	public Switcher switcher;
	public StayPoint actionPoint;

	void Start () {
		if (actionPoint == null) {
			// transform.Find looks only among this object's direct children.
			actionPoint = transform.Find("ActionPoint").GetComponent<StayPoint>();
		}
		if (switcher == null) {
			switcher = FindObjectOfType<Switcher>();
		}
	}

	protected override void ExecuteAction () {
		base.ExecuteAction();
		actionPoint.WalkByAI(() => {
			switcher.Activate();
		});
	}

	public override bool IsActionEnabledForInteraction () {
		if (!LevelManager.ContainsFact(Fact.DoorLeverSwitched)) {
			return true;
		}
		return false;
	}
}
