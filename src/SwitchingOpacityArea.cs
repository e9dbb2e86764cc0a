/*
 * An OpacityArea whose LateUpdate runs only while it is enabled. Enabled follows the viking's
 * semicollider state as set by BehaviourType.
 */
using UnityEngine;
using System.Linq;

public class SwitchingOpacityArea : OpacityArea {
	
	public GameObject semicollider;

	private bool isEnabled = false;
	public BehaviourType type;

	public enum BehaviourType {
		DisableWhenSemicolliderOn, EnableWhenSemicolliderOn
	}

	private void OnSemicolliderSwitched (bool on) {
		isEnabled = (on && type == BehaviourType.EnableWhenSemicolliderOn) || (!on && type == BehaviourType.DisableWhenSemicolliderOn);
	}

	protected override void Start () {
		base.Start();
		// Without an active semicollider the area counts as off, so only DisableWhenSemicolliderOn
		// leaves it enabled.
		if(semicollider == null || !semicollider.activeSelf) {
			OnSemicolliderSwitched(false);
			return;
		}
		semicollider.GetComponentsInChildren<SemicolliderTrigger>().ToList()
			.ForEach(t => t.onSwitch += (on, obj) => {if(obj == SceneManager.viking) OnSemicolliderSwitched(on);});
		// The first state comes from the first trigger found; later changes arrive through
		// onSwitch, and only for the viking.
		OnSemicolliderSwitched(semicollider.GetComponentInChildren<SemicolliderTrigger>().ClosedFor(SceneManager.viking));
	}

	protected override void LateUpdate ()
	{
		if(isEnabled) base.LateUpdate();
	}
}
