/*
 * Moves the viking to charZWhenVisited through its CharacterLayerChanger each time the viking
 * enters this trigger.
 */
using UnityEngine;

public class LayerChangerTrigger : MonoBehaviour {
	public float charZWhenVisited;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject == SceneManager.viking) {
			SceneManager.viking.GetComponent<CharacterLayerChanger>().ChangeZ(charZWhenVisited);
		}
	}
}
