/*
 * Entering this trigger as the viking makes Ragnar follow and activates him.
 */
using SimpleJSON;
using UnityEngine;

public class BeforeWall : MonoBehaviour
{
	protected virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject == SceneManager.viking)
		{
			SceneManager.ragnar.following = true;
			SceneManager.ragnar.gameObject.SetActive(true);
		}
	}
}
