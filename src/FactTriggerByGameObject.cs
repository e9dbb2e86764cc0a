/*
 * Sets the fact to true when one specific object enters this trigger.
 */
using UnityEngine;

public class FactTriggerByGameObject : MonoBehaviour
{
	public Fact fact;
	public GameObject gameObjectToReact;

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject == gameObjectToReact) {
			LevelManager.SetFact(fact, true);
		}
	}
}
