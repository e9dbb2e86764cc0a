/*
 * Re-raises Unity's OnCollisionEnter2D message as a C# event, so other scripts can subscribe to
 * this object's collisions.
 */
using UnityEngine;

public class PhysicsActions2D : MonoBehaviour {
	public event System.Action<Collision2D> onCollisionEnter2D;

	void OnCollisionEnter2D(Collision2D coll) {
		if (onCollisionEnter2D != null) { 
			onCollisionEnter2D(coll);
		}
	}
}
