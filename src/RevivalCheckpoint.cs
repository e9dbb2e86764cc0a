/*
 * Trigger zone. When a collider carrying VikingRevival enters, the checkpoint returned by
 * GetRevivalCheckpoint becomes that viking's last checkpoint, and subclasses can override that
 * choice. If reviver isn't assigned, Awake falls back to a RevivalPoint on the same object.
 */
using UnityEngine;

public class RevivalCheckpoint : MonoBehaviour {
	public RevivalPoint reviver;

	void Awake() {
		if (reviver == null) {
			reviver = GetComponent<RevivalPoint>();
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		var viking = col.GetComponent<VikingRevival>();

		if (viking != null) {
			viking.lastCheckpoint = GetRevivalCheckpoint();
		}
	}

	protected virtual RevivalCheckpoint GetRevivalCheckpoint() {
		return this;
	}
}
