/*
 * Extends Trebuchet with a broken stage that needs a hammer before the base trebuchet behaviour is
 * reached. Without a hammer, activation shows a dialog. With one, it plays the hammer activity,
 * marks the state repaired, fires the repair animation, then spends the hammer and unlocks
 * controls. The repaired flag is saved in a TrebuchetState subclass.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrokenTrebuchet : Trebuchet
{
	public List<VolumedAudioClip> hammerSounds;

	private const string REPAIR_ANIMATOR_TRIGGER = "Repair";
	private const string BROKEN_DIALOG = "brokenCatapult";
	private const string AIM_TARGET_DIALOG = "rightCatTarget";

	private BrokenTrebuchetState state = new BrokenTrebuchetState();

	[System.Serializable]
	protected class BrokenTrebuchetState : Trebuchet.TrebuchetState
	{
		public bool repaired;
	}

	protected override void LoadFromState( ScriptState scriptState )
	{
		state = scriptState as BrokenTrebuchetState;

		// Repair is replayed on load, so the animator and the CatapultRepaired fact match a save
		// made after repairing.
		if ( state.repaired )
		{
			RepairTrebuchet();
		}

		base.LoadFromState( scriptState );
	}

	public override ScriptState SaveToState()
	{
		// The base call's return value is dropped; this derived state object is what gets saved.
		base.SaveToState();
		return state;
	}

	public override void Awake()
	{
		base.Awake();

		// Covers the initial state before any load, which is not repaired unless set otherwise.
		if ( state.repaired )
		{
			RepairTrebuchet();
		}
	}

	protected override ActivationResult ActivateInternal()
	{
		if ( !state.repaired )
		{
			if ( SceneManager.inventory.Contains( ItemName.HAMMER ) )
			{
				SceneManager.inventory.HandleAnimationItems( true, ItemName.HAMMER );
				SceneManager.vikingControl.LockControlsBy( this );
				StartCoroutine( ShowActivity( () => 
				{
					state.repaired = true;
					RepairTrebuchet();
				}, null, ItemName.HAMMER, null, () =>
				{
					SceneManager.inventory.DeselectAnimationItems();
					SceneManager.vikingControl.UnlockControls( this );
					SceneManager.inventory.Spend( ItemName.HAMMER, true );
				}, hammerSounds ) );

				return ActivationResult.AnotherItemUse;
			}
			else
			{
				SceneManager.Dialogs.script.many( BROKEN_DIALOG );
				return ActivationResult.Dialog;
			}
		}
		else
		{
			return base.ActivateInternal();
		}
	}

	public override ActivationResult Predict()
	{
		// Mirrors ActivateInternal branch for branch, so the predicted result matches the real
		// one.
		if ( !state.repaired )
		{
			if ( SceneManager.inventory.Contains( ItemName.HAMMER ) )
			{
				return ActivationResult.AnotherItemUse;
			}
			else
			{
				return ActivationResult.Dialog;
			}
		}
		else
		{
			return base.Predict();
		}
	}

	private void RepairTrebuchet()
	{
		LevelManager.SetFact( Fact.CatapultRepaired );
		animator.SetTrigger( REPAIR_ANIMATOR_TRIGGER );
	}
}
