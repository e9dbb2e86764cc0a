/*
 * Opens the wind pet's cage when the player carries the cage key. The key is spent, the pet is
 * told, and the door is deactivated, animated and sounded. opened is saved, so Start deactivates
 * the door again after a load. Without the key it plays a locked dialog, and Predict reports
 * Successful or Dialog to match.
 */
using System;
using UnityEngine;

public class CageDoor : ActivatableObject
{
	private WindPet pet;

	State state = new State();
	[Serializable]
	public class State : ScriptState
	{
		public bool opened;
	}

	public override ScriptState SaveToState() { return state; }
	protected override void LoadFromState(ScriptState scriptState)
	{
		state = (scriptState as State);
	}

	public override void Awake()
	{
		base.Awake();
		pet = FindObjectOfType<WindPet>();
	}

	public override void Start()
	{
		base.Start();
		if (state.opened)
			Desactivate();
	}

	protected override ActivationResult ActivateInternal()
	{
		if (SceneManager.inventory.Contains(ItemName.CAGE_KEY))
		{
			// CageOpenedFirst is only recorded if the bell has not rung first.
			if (!LevelManager.ContainsFact(Fact.BellRingedFirst))
				LevelManager.SetFact(Fact.CageOpenedFirst);
			pet.OnCageOpened();
			SceneManager.inventory.Spend(ItemName.CAGE_KEY);
			Desactivate();
			state.opened = true;
			GetComponent<Animator>().SetTrigger("Open");
			GetComponent<AudioSource>().Play();
			LevelManager.SetFact(Fact.FreeWindPet);
			return ActivationResult.Successful;
		}
		else
			SceneManager.Dialogs.script.many("windPetLocked");
		// The locked dialog path returns Failed here, while Predict reports Dialog for the same
		// case.
		return ActivationResult.Failed;
	}

	public override ActivationResult Predict()
	{
		if (SceneManager.inventory.Contains(ItemName.CAGE_KEY))
			return ActivationResult.Successful;
		return ActivationResult.Dialog;
	}
}
