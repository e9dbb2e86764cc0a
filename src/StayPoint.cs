/*
 * Marks where the viking should stand and which way he should face. Teleport snaps him there,
 * while WalkByAI walks him there, sets his facing and then runs after.
 */
using UnityEngine;
using System;

public class StayPoint : MonoBehaviour 
{
	public bool facingRight = true;

	public void Teleport() {
		SceneManager.vikingControl.TeleportTo(transform.position);		
		SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(facingRight);
	}

	public void WalkByAI(Action after = null, bool forced = false) {
		SceneManager.viking.GetComponent<AIController>()
			.AutoMoveTo(gameObject, () => {
				SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(facingRight);
				if (after != null) {
					after();
				}
			}, forced);
	}
}
