/*
 * Defines a component whose Update method has an empty body, so it does nothing each frame.
 */
using UnityEngine;

public class CheatLevel4 : MonoBehaviour {

	void Update () {
	}
}
