/*
 * Pushes the body along x with force 20·cos(2t), which reverses every π/2 seconds.
 */
using UnityEngine;

public class StoneToucher : MonoBehaviour
{
	void Update()
	{
		GetComponent<Rigidbody2D>().AddForce( 20 * Vector3.left * Mathf.Cos( 2 * Time.timeSinceLevelLoad ) );
	}
}
