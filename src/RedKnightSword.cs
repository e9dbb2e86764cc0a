/*
 * A component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class RedKnightSword : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
