/*
 * Sets the fact to true when anything on physics layer 11 enters the trigger.
 */
using UnityEngine;

public class FactTrigger : MonoBehaviour
{
	public Fact fact;

	protected virtual void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.layer == 11) {
			LevelManager.SetFact(fact, true);
		}
	}
}
