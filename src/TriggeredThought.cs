/*
 * When the grounded viking enters, asks the thinker to think key as a once thought.
 */
using UnityEngine;

public class TriggeredThought : MonoBehaviour
{
	public ThinkingCharacter thinker;

	public string key;

	protected virtual void OnTriggerEnter2D ( Collider2D other )
	{
		if (other.gameObject == SceneManager.viking && SceneManager.vikingGroundCheck.down.Collided())
		{
			thinker.Think(key, true);
		}	
	}
}
