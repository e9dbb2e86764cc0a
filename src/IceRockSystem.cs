/*
 * Once the BonfireStrongFire fact is set, locks the viking's controls and plays the melt
 * animation. MeltedAnimationEvent then sets IceRockMelted and unlocks the controls.
 */
using UnityEngine;

public class IceRockSystem : DieWithGloryScript
{
	public Animator animator;

	private const string MELT_ANIMATION_TRIGGER = "Melt";

	private void OnEnable()
	{
		Singleton<LevelManager>.Instance.OnFactDone += RespondToFact;
	}

	private void OnDisable()
	{
		if ( Singleton<LevelManager>.Instance != null )
		{
			Singleton<LevelManager>.Instance.OnFactDone -= RespondToFact;
		}
	}

	private void RespondToFact( Fact fact )
	{
		if ( fact == Fact.BonfireStrongFire )
		{
			SceneManager.vikingControl.LockControlsBy( this );
			animator.SetTrigger( MELT_ANIMATION_TRIGGER );
		}
	}

	/// <summary>
	/// Releases the lock taken in RespondToFact, so it must run after each melt trigger.
	/// </summary>
	private void MeltedAnimationEvent()
	{
		LevelManager.SetFact( Fact.IceRockMelted );
		SceneManager.vikingControl.UnlockControls( this );
	}
}
