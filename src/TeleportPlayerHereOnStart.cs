/*
 * Moves the viking to this object's position when the scene starts.
 */
using UnityEngine;

public class TeleportPlayerHereOnStart: MonoBehaviour {
	public void Start () 
	{
		SceneManager.vikingControl.TeleportTo(transform.position);
	}
}
