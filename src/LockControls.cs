/*
 * A command that locks the viking's controls, keyed by the locker object, then continues.
 */
using UnityEngine;

public class LockControls : CommandAction
{
	public MonoBehaviour locker;

	protected override void DoInternal(System.Action then)
    {
		SceneManager.vikingControl.LockControlsBy(locker);
		then();
    }
}
