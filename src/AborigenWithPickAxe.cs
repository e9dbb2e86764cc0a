/*
 * An aborigine NPC that trades its pick-axe for a feather and keeps the pick-axe visuals in line
 * with whether it still holds the axe and whether it is shown. Activation picks one of three
 * dialogs from the state and the inventory, and the trade itself runs only after the pick-axe
 * dialog ends. Its own State holds both flags and is the object saved and loaded.
 */
using System;
using UnityEngine;

public class AborigenWithPickAxe : Aborigen
{
	[SerializeField] GameObject pickItemOnGround;
	[SerializeField] GameObject pickObjectInHand;

	const string DEFAULT_DIALOG_KEY = "aborigen_4";
	const string FEATHE_DIALOG_KEY = "aborigen_4_feather";
	const string PICKAXE_DIALOG_KEY = "aborigen_4_pickaxe";
	
	[Serializable]
	class State : AborigenState
	{
		public bool haveAxe = true;
	}

	State state = new State();

	public override void Start()
	{
		base.Start();

		pickItemOnGround.SetActive(false);
	}

	/// <summary>
	/// With the axe and a feather, the trade runs once the dialog ends. With the axe but no
	/// feather, only a hint dialog plays. Without the axe, the default dialog plays and Dialog is
	/// returned.
	/// </summary>
	protected override ActivationResult ActivateInternal()
	{
		if (state.haveAxe)
		{
			if (SceneManager.inventory.Contains(ItemName.FEATHER))
			{
			    DialogManager.RunDialog(
			        PICKAXE_DIALOG_KEY,
			        after: () =>
			        {
			            SceneManager.inventory.Pick(ItemName.PICK);
			            SceneManager.vikingControl.SmileAfterDialog();
			            SceneManager.inventory.Spend(ItemName.FEATHER);
			            HavePickAxe(false);
			        });

				return ActivationResult.Successful;
            }
			
            DialogManager.RunDialog(FEATHE_DIALOG_KEY);
			return ActivationResult.Successful;
		}

        SceneManager.Dialogs.script.many(DEFAULT_DIALOG_KEY);
		return ActivationResult.Dialog;
	}

	/// <summary>
	/// Follows ActivateInternal without side effects, but the feather is not checked here, so
	/// holding the axe always predicts Successful.
	/// </summary>
	public override ActivationResult Predict()
	{
		if (state.haveAxe)
			return ActivationResult.Successful;
		
		return ActivationResult.Dialog;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		base.LoadFromState(scriptState);

		state = scriptState as State;
		if (state != null)
		{
			HavePickAxe(state.haveAxe);
			SetVisible(state.isVisible);
		}
	}

	public override ScriptState SaveToState()
	{
		return state;
	}

	void HavePickAxe(bool havePickAxe)
	{
		state.haveAxe = havePickAxe;
		pickObjectInHand.SetActive(havePickAxe);

		if (state.isVisible && havePickAxe)
		{
			pickItemOnGround.SetActive(false);
		}
	}

    [ContextMenu("Hide")]
    public void TestHide()
	{
	    SetVisible(false);
	}

    [ContextMenu("Show")]
    public void TestShow()
    {
	    SetVisible(true);
	}

	/// <summary>
	/// When hidden, the ground pick-axe appears exactly when the aborigine still has it; when
	/// shown, the ground one is hidden and the hand one follows haveAxe.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		state.isVisible = visible;

		if (visible)
		{
			if (state.haveAxe)
			{
				pickItemOnGround.SetActive(false);
				pickObjectInHand.SetActive(true);
			}
			else
			{
				pickItemOnGround.SetActive(false);
				pickObjectInHand.SetActive(false);
			}
		}
		else
		{
			pickItemOnGround.SetActive(state.haveAxe);
		}
	}

}
