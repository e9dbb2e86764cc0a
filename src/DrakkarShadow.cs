using UnityEngine;

/// <summary>
/// Sways the ship shadow horizontally around its start position.
/// </summary>
public class DrakkarShadow : MonoBehaviour
{
	Vector3 from = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 to = new Vector3(0.0f, 0.0f, 0.0f);
	public float speed = 0.25f;
	// Use this for initialization
	void Start()
	{
		from = transform.position;
		// The shadow moves up to 0.5 units left of where it starts.
		to = new Vector3(from.x - 0.5f, from.y, from.z);
	}

	// Update is called once per frame
	void Update()
	{
		// Default speed 0.25 gives a four-second period.
		float lerpValue = 0.5f * (Mathf.Sin((Time.time * speed) * Mathf.PI * 2.0f) + 1.0f);
		transform.position = Vector3.Lerp(from, to, lerpValue);
	}
}
