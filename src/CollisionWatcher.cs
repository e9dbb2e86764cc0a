/*
 * Logs each 2D collision start and end with the other object and its collider's instance ID.
 */
using UnityEngine;

public class CollisionWatcher : MonoBehaviour {
	
	void OnCollisionEnter2D (Collision2D other) {
		Debug.Log ("Collision enter: " + other.gameObject + " : "+other.collider.GetInstanceID()); 
	}
	void OnCollisionExit2D (Collision2D other) {
		Debug.Log ("Collision exit: " + other.gameObject+" : "+other.collider.GetInstanceID()); 
	}
}
