/*
 * A command that turns the camera offer's setter on or off, then continues.
 */
using UnityEngine;

public class SwitchCameraOffer : CommandAction {

    public CameraOffer target;
	public bool on = true;

	protected override void DoInternal (System.Action then)
	{
		target.valueSetter.Active = on;
		then();
	}
}
