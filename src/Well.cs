/*
 * Swaps an empty bucket for a full one on activation and records FullBucketTaken. Without an empty
 * bucket it plays the well dialog and fails, which Predict reports as a dialog result.
 */
using UnityEngine;

public class Well : ActivatableObject
{
	protected override ActivationResult ActivateInternal()
	{
		if ( SceneManager.inventory.Contains( ItemName.EMPTY_BUCKET ) )
		{
			FillBucket();

			return ActivationResult.Successful;
		}

		SceneManager.Dialogs.script.many( "well" );

		return ActivationResult.Failed;
	}

	public override ActivationResult Predict()
	{
		if ( SceneManager.inventory.Contains( ItemName.EMPTY_BUCKET ) )
		{
			return ActivationResult.Successful;
		}

		return ActivationResult.Dialog;
	}

	private void FillBucket()
	{
		Item newItem = new Item( ItemName.FULL_BUCKET );

		SceneManager.inventory.Spend( ItemName.EMPTY_BUCKET );
		SceneManager.inventory.Pick( newItem );

        LevelManager.SetFact( Fact.FullBucketTaken );
	}
}
