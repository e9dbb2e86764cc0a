/*
 * Flickers the attached light by sampling Perlin noise over time on a random per-light row and
 * lerping between the minimum and maximum intensity.
 */
using UnityEngine;

[RequireComponent( typeof( Light ) )]
public class Light_Intensity : MonoBehaviour
{
	private float random;
	public  float minIntensity      = 0.25f;
	public  float maxIntensity      = 0.5f;

	void Start()
	{
		random = Random.Range( 0.0f, 65535.0f );
	}

	void Update()
	{
		float noise = Mathf.PerlinNoise( random, Time.time );
		GetComponent<Light>().intensity = Mathf.Lerp( minIntensity, maxIntensity, noise );
	}
}
