/*
 * Weather stone that can be taken only while carrying pincers, which are spent on success; without
 * them a note dialog plays. PickTheStone adds a stone item and hides the object.
 */
using System;
using UnityEngine;

public class WeatherRock : ItemInitScript
{
	protected override ActivationResult ActivateInternal()
	{
		if ( SceneManager.inventory.Contains( ItemName.PINCERS ) )
		{
			SceneManager.inventory.Spend( ItemName.PINCERS );
			return base.ActivateInternal();
		}
		else
		{
			SceneManager.Dialogs.script.many( "weatherStoneNote" );
			return ActivationResult.Failed;
		}
	}

	public override ActivationResult Predict()
	{
		if ( SceneManager.inventory.Contains( ItemName.PINCERS ) )
		{
			return ActivationResult.Successful;
		}

		return ActivationResult.Dialog;
	}

	private void PickTheStone()
	{
		SceneManager.inventory.Pick( new Item( ItemName.STONE ) );

		gameObject.SetActive( false );
	}
}
