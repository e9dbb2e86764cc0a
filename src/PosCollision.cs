/*
 * Draws each contact normal of a 3D collision as a white debug ray at its contact point.
 */
using UnityEngine;

public class PosCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    void OnCollisionEnter(Collision collision) {
        foreach(var contact in collision.contacts) {
            Debug.DrawRay(contact.point, contact.normal, Color.white);            
        }
    }
    
}
