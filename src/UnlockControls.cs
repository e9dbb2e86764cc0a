/*
 * A command that releases the control lock held by the locker object, then continues.
 */
using UnityEngine;

public class UnlockControls : CommandAction
{
	public MonoBehaviour locker;

    protected override void DoInternal(System.Action then)
    {
		SceneManager.vikingControl.UnlockControls(locker);
		then();
    }
}
