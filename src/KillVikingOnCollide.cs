/*
 * Kills the viking with deathName when the viking enters its trigger or collides with it, but only
 * while this component is enabled.
 */
using UnityEngine;

public class KillVikingOnCollide : MonoBehaviour
{
	public StoryEventName deathName;

	void Start()
	{
	}

	void Collide()
	{
		if (enabled)
		{
			SceneManager.vikingDeath.Die(deathName);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == SceneManager.viking)
		{
			Collide();
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject == SceneManager.viking)
		{
			Collide();
		}
	}
}
