/*
 * Rocks the ship by lerping its Euler angles between from and to along a sine wave, at speed full
 * cycles per second.
 */
using UnityEngine;

public class Drakkar : MonoBehaviour
{
	public Vector3 from = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 to = new Vector3(0.0f, 0.0f, 0.0f);
	public float speed = 1.0f;
	void Start()
	{

	}

	void Update()
	{
		float lerpValue = (Mathf.Sin(Time.time * speed * Mathf.PI  * 2.0f) + 1.0f) / 2.0f;
		transform.eulerAngles = Vector3.Lerp(from, to, lerpValue);
	}
}
