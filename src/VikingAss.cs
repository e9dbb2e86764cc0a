/*
 * Keeps the animation paused until this trigger meets an object on the Liquids layer, then runs it
 * for a random one to two seconds and pauses it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VikingAss : MonoBehaviour
{
	Animator anim;

	void Start()
	{
		anim = GetComponent<Animator>();
		anim.speed = 0;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		string name = LayerMask.LayerToName(col.gameObject.layer);
		if (name == "Liquids")
		{
			StartCoroutine(LegJerking());
		}
	}

	IEnumerator LegJerking()
	{
		anim.speed = 1;
		// Each contact with liquid starts its own coroutine, and whichever ends last leaves the
		// speed at 0.
		yield return new WaitForSeconds(Random.Range(1f, 2f));
		anim.speed = 0;
		yield return null;
	}
}
