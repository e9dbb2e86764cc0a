using UnityEngine;

public class BeeFly : MonoBehaviour
{
	private Vector3 originalPosition;
	public float waveAmplitude;
	public float waveSpeed;

	// Use this for initialization
	void Start()
	{
		originalPosition = transform.localPosition;
	}

	// Update is called once per frame
	void Update()
	{
		// Bobbing is around the position at Start: with amplitude 0.5 and speed 2 y swings 0.5
		// either way about once every 3.14 s.
		transform.localPosition = new Vector3(
			originalPosition.x,
			originalPosition.y + Mathf.Sin(Time.time * waveSpeed) * waveAmplitude,
			originalPosition.z
		);
	}
}
