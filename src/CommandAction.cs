/*
 * Base for chainable commands: each receives a continuation to call when finished, which lets
 * commands be sequenced.
 */
using UnityEngine;

public abstract class CommandAction : MonoBehaviour {

	protected abstract void DoInternal (System.Action then);

	public void Do (System.Action then = null) {
		// A null continuation becomes a no-op, so subclasses can call then() without a null check.
		if (then == null) {
			then = () => {};
		}
		DoInternal (then);

	}
}
