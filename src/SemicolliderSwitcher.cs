/*
 * Turns collisions between the viking and a list of colliders on or off as a group with
 * Physics2D.IgnoreCollision, and reads the state back. The viking's colliders are captured once in
 * the constructor, so colliders it gains later are not affected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SemicolliderSwitcher {
	List<Collider2D> vikingColliders;
	List<Collider2D> collidersToSwitch;

	public SemicolliderSwitcher(List<Collider2D> collidersToSwitch) {
		vikingColliders = SceneManager.viking.GetComponents<Collider2D>().ToList();
		this.collidersToSwitch = collidersToSwitch;
	}

	void SwitchWithIgnoreCollision(bool on) {
		vikingColliders.ForEach(c => {
			collidersToSwitch.ForEach(c2 => {
				// on = true means collide, and every viking/target pair is set the same way.
				Physics2D.IgnoreCollision(c, c2, !on);
			});
		});
	}

	void SwitchWithEnabled(bool on) {
		collidersToSwitch.ForEach(c => {
			c.enabled = on;
		});
	}

	public void Switch(bool on) {
		SwitchWithIgnoreCollision(on);
	}
	bool ClosedWithIgnoreCollision() {
		// Samples only the first pair, relying on Switch keeping every pair alike. Empty lists
		// make First throw.
		return !Physics2D.GetIgnoreCollision(vikingColliders.First(), collidersToSwitch.First());
	}
	public bool Closed() {
		return ClosedWithIgnoreCollision();
	}
}
