/*
 * At start, puts this particle system's renderer on the configured sorting layer and order.
 */
using UnityEngine;

public class WeatherParticlesSystem : MonoBehaviour
{
	public string sortingLayerName;
	public int sortingLayerOrder;
	void Start ()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingLayerOrder;
	}

	void Update ()
	{
	
	}
}
