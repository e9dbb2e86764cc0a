/*
 * Switches collisions between this object's 2D colliders and the viking's colliders with the rope.
 * When the rope is taken they collide only if enableCollisionOnRope is set, and on release the
 * reverse holds. Start applies the released state.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class SemicolliderTriggerByRope : MonoBehaviour
{
	private List<Collider2D> colliders;
	public bool enableCollisionOnRope = true;

	void Start()
	{
		colliders = GetComponents<Collider2D>().ToList();
		SceneManager.ropeControl.onRopeTaken += () => Switch(enableCollisionOnRope, SceneManager.viking);
		SceneManager.ropeControl.onRopeReleased += () => Switch(!enableCollisionOnRope, SceneManager.viking);
		Switch(!enableCollisionOnRope, SceneManager.viking);
	}

	void Switch(bool on, Collider2D other)
	{
		// Each pair of this object's collider and the other collider is ignored when on is false.
		colliders.ToList().ForEach(c => Physics2D.IgnoreCollision(c, other, !on));
	}

	void Switch(bool on, GameObject gameObject)
	{
		Array.ForEach(gameObject.GetComponents<Collider2D>(), col => Switch(on, col));
	}
}
