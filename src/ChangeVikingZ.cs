/*
 * A command that asks the viking's CharacterLayerChanger to change its z to the given value, then
 * continues.
 */
using UnityEngine;

public class ChangeVikingZ : CommandAction {

	public float z;

	protected override void DoInternal (System.Action then)
	{
		SceneManager.viking.GetComponent<CharacterLayerChanger>().ChangeZ(z);
		then();
	}
}
