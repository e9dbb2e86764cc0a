/*
 * Moves the object up and down around its starting local position on a sine wave, with offset
 * shifting the wave's phase.
 */
using UnityEngine;

public class WaveAmplitude : MonoBehaviour {
	public float waveAmplitude;
	public float waveSpeed;
	public float offset;

	private Vector3 originalPosition;

	void Start()
	{
		originalPosition = transform.localPosition;
	}

	void Update () {
		transform.localPosition = new Vector3(originalPosition.x, originalPosition.y + Mathf.Sin((Time.time+offset) * waveSpeed) * waveAmplitude, originalPosition.z);
	}
}
