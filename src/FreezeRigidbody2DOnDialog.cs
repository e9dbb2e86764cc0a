/*
 * Freezes the body while the partial pause is on and restores it afterwards. The freeze flag makes
 * each switch happen once, on the first Update after the pause state changes.
 */
using UnityEngine;

public class FreezeRigidbody2DOnDialog : MonoBehaviour
{

	private Vector2 savedVelocity;
	private float savedAngularVelocity;
	private bool savedIsKinematic;
	private bool freeze = false;

	// Update is called once per frame
	void Update ()
	{
		if (TimeManager.partialPause.On && !freeze)
		{
			var body = GetComponent<Rigidbody2D>();
			freeze = true;
			savedIsKinematic = body.isKinematic;
			savedVelocity = body.velocity;
			savedAngularVelocity = body.angularVelocity;
			// Velocities and the kinematic flag are saved before zeroing so they can be given back
			// on resume.
			body.velocity = Vector2.zero;
			body.angularVelocity = 0;
			body.isKinematic = true;
		}
		if (!TimeManager.partialPause.On && freeze)
		{
			var body = GetComponent<Rigidbody2D>();
			freeze = false;
			body.velocity = savedVelocity;
			body.isKinematic = savedIsKinematic;
			body.angularVelocity = savedAngularVelocity;
		}
	}
}
