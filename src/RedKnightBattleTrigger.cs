/*
 * Keeps a red knight reference, but its trigger handler is empty, so entering the trigger does
 * nothing.
 */
using RSG;
using UnityEngine;

public class RedKnightBattleTrigger : MonoBehaviour
{
	public RedKnight redKnight;

	void OnTriggerEnter2D(Collider2D coll)
	{
	}
}
