/*
 * Each frame, spins the object about its local x axis at 10 degrees per second and about world up
 * at 1 degree per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
        transform.Rotate(Vector3.right * Time.deltaTime * 10);
        transform.Rotate(Vector3.up * Time.deltaTime,Space.World);
    }
}
