/*
 * Serves as the base for levers. Activation sets isSwitched and the Switch animator bool, and
 * Predict allows activation only while the lever is not yet switched. isSwitched is saved and
 * restored. If the animator has a LeverSwitchedOn behaviour, entering its state calls
 * LeverFinishedSwitching, which is empty here for subclasses to override.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AnimationSaver))]
public abstract class Switcher : ActivatableObject
{
	const string ANIMATOR_SWITCH_BOOL = "Switch";

	Animator animator;
	bool isSwitched = false;

	[Serializable]
	class State : ScriptState
	{
		public bool isSwitched;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		base.LoadFromState(scriptState);

        var savedState = scriptState as State;
		if (savedState != null)
		{
			// Loading restores only the flag, not the animator bool; states of another type leave
			// the flag unchanged.
			isSwitched = savedState.isSwitched;
		}
	}

    public override ScriptState SaveToState()
    {
        base.SaveToState();
        // A new State is built each time, holding just the flag.
        return new State { isSwitched = this.isSwitched };
    }

	public override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();

        var behaviour = animator.GetBehaviour<LeverSwitchedOn>();
        if (behaviour != null)
        {
            behaviour.onStateEnter += LeverFinishedSwitching;
        }
	}

	protected virtual void Switch()
	{
        isSwitched = true;
        animator.SetBool(ANIMATOR_SWITCH_BOOL, isSwitched);
	}

	protected override ActivationResult ActivateInternal()
	{
		Switch();

		return ActivationResult.Successful;
	}

    public override ActivationResult Predict()
    {
        if (!isSwitched)
            return ActivationResult.Successful;
        return ActivationResult.Failed;
    }

    protected virtual void LeverFinishedSwitching()
    {

    }
}
