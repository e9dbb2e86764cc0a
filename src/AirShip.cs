/*
 * Plays the ship's fly animation on request. On Explode it runs a timed sequence: it locks the
 * viking's controls and enables the camera offer, then waits one second and runs the explosion
 * effect coroutine to its end. After that it turns the camera offer off, unlocks controls and
 * kills the viking with the enemy-ship story event.
 */
using System.Collections;
using UnityEngine;

public class AirShip : MonoBehaviour
{
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private ShipExplosionEffect flyShipExplosion;
	[SerializeField]
	private CameraOffer cameraOffer;
	
	private const string FLY_ANIMATOR_TRIGGER = "Fly";

    public void Fly()
	{
		animator.SetTrigger(FLY_ANIMATOR_TRIGGER);
	}

	[ContextMenu("Explode")]
	public void Explode()
	{
		StartCoroutine(ExplodeRoutine());			
	}

	private IEnumerator ExplodeRoutine()
	{
		SceneManager.vikingControl.LockControlsBy(this);

		cameraOffer.valueSetter.Active = true;

		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(flyShipExplosion.ExplodeEffectRotine());

		cameraOffer.valueSetter.Active = false;

		SceneManager.vikingControl.UnlockControls(this);

		SceneManager.vikingDeath.Die(StoryEventName.KilledByEnemyShip);
	}
}
