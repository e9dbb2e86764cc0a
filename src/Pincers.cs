/*
 * Hot pincers that must be cooled with a full bucket before they can be taken. Cooling spends the
 * bucket, sets PincersCooled and swaps in the cool mesh. Once cooled, activation hands off to the
 * ItemInitScript on the same object.
 */
using UnityEngine;

public class Pincers : ActivatableObject
{
	public bool cooled = false;

	public Mesh coolMesh;

	public override void Awake()
	{
		base.Awake();

		// The cooled flag is persisted, so the cool mesh is restored when a save is loaded.
		cooled = this.Persist<bool>( "cooled", () => cooled, false, false );

		if ( cooled )
		{
			GetComponentInChildren<MeshFilter>().mesh = coolMesh;
		}
	}

	protected override ActivationResult ActivateInternal()
	{
		if ( SceneManager.inventory.Contains( ItemName.FULL_BUCKET ) )
		{
			CoolPincers();
			return ActivationResult.Successful;
		}

        if ( LevelManager.ContainsFact( Fact.PincersCooled ) )
        {
            TakePincers();
            return ActivationResult.Successful;
        }

        SceneManager.Dialogs.script.many( "hotPincersTap" );

		return ActivationResult.Failed;
	}

	/// <summary>
	/// With neither a bucket nor the PincersCooled fact, activation would only play the hot-pincers
	/// dialog.
	/// </summary>
	public override ActivationResult Predict()
	{
		if ( SceneManager.inventory.Contains( ItemName.FULL_BUCKET ) )
		{
			return ActivationResult.Successful;
		}
        else if ( !LevelManager.ContainsFact( Fact.PincersCooled ) )
        {
            return ActivationResult.Dialog;
        }

		return ActivationResult.Successful;
	}

	private void CoolPincers()
	{
		SceneManager.inventory.Spend( ItemName.FULL_BUCKET, true );
		LevelManager.SetFact( Fact.PincersCooled );
		cooled = true;
		GetComponentInChildren<MeshFilter>().mesh = coolMesh;
	}

	private void TakePincers()
	{
        GetComponent<ItemInitScript>().Activate();
	}
}
