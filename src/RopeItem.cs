/*
 * Handles a rope that is cut when the horse starts running and can then be picked up once as the
 * ROPE_TRAP item. Cut shows the rope and knot, Pick adds the item and hides both, and Predict uses
 * the same condition as ActivateInternal. The two flags are copied into a new State on save and
 * restored on load.
 */
using UnityEngine;
using System;

public class RopeItem : ActivatableObject
{
	#region State class
	[Serializable]
	private class State : ScriptState
	{
		public bool isCutted;
		public bool isPicked;
	}
	#endregion

    public ChameleonHorse horse;
	public GameObject ropeObj;
	public GameObject knotObj;

	private bool isCutted;
	private bool isPicked;

    private void OnEnable()
    {
        horse.OnStartRun += Cut;
    }

    private void OnDisable()
    {
        horse.OnStartRun -= Cut;
    }
    
    protected override ActivationResult ActivateInternal()
	{
        if (isCutted && !isPicked)
        {
            Pick();
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
	}

    public override ActivationResult Predict()
    {
        if (isCutted && !isPicked)
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    private void Cut()
	{
		isCutted = true;
		ropeObj.SetActive(true);
		knotObj.SetActive(true);
	}
	
	private void Pick()
	{
		isPicked = true;
        SceneManager.inventory.Pick(ItemName.ROPE_TRAP);
		ropeObj.SetActive(false);
		knotObj.SetActive(false);
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		var state = scriptState as State;
		if (state != null)
		{
			isCutted = state.isCutted;
			isPicked = state.isPicked;
			// The rope is shown only when it is cut but not picked, and the knot stays until the
			// rope is picked.
			ropeObj.SetActive(isCutted != isPicked);
			knotObj.SetActive(!isPicked);
		}
	}

	public override ScriptState SaveToState()
	{
		return new State()
		{
			isCutted = isCutted,
			isPicked = isPicked
		};
	}
}
