/*
 * Sword item obtainable only after IceRockMelted. Setting that fact activates it, and any
 * activation before then fails.
 */
using UnityEngine;

public class IceSword : ItemInitScript
{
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
		if ( fact == Fact.IceRockMelted )
		{
			Activate();
		}
	}

	protected override ActivationResult ActivateInternal()
	{
		if ( LevelManager.ContainsFact( Fact.IceRockMelted ) )
		{
			return base.ActivateInternal();
		}

		return ActivationResult.Failed;
	}
}
