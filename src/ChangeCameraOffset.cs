/*
 * A command that sets the follow camera's viewport offset to the desired value and continues
 * immediately.
 */
using UnityEngine;

public class ChangeCameraOffset : CommandAction {

	public CameraFollow cameraScript;
	public Vector2 desiredOffset;

	protected override void DoInternal (System.Action then)
	{
		cameraScript.viewportOffset = desiredOffset;
		then ();
	}
}
