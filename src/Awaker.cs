/*
 * Forwards its own Awake and Start calls to the target script.
 */
using UnityEngine;

public class Awaker : MonoBehaviour {

	public DieWithGloryScript target;

	void Awake () {
		target.Awake();
	}

	void Start () {
		target.Start();
	}
}
