/*
 * Activation dismounts the current rider if there is one; otherwise it mounts the viking through
 * its MountAbility.
 */
using UnityEngine;

public class Mount : ActivatableObject
{

	public MountAbility rider;

	public Transform riderPlace;

	protected override ActivationResult ActivateInternal()
	{
		if (rider != null)
		{
			rider.Off();
		}
		else
		{
			SceneManager.viking.GetComponent<MountAbility>().On(this);
		}

		return ActivationResult.Successful;
	}
}
