/*
 * Starts the door's open animation and plays its sound when the viking enters the trigger.
 */
using UnityEngine;

public class PinkHouseDoor : DieWithGloryScript {

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject == SceneManager.viking)
		{
			GetComponent<Animator>().SetBool("Open", true);
			GetComponent<AudioSource>().Play();
		}
	}
}
