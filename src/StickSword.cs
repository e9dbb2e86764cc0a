/*
 * A stick sword pickup whose single picked flag lives in one State instance, which SaveToState
 * returns as is and LoadFromState replaces. Before pickup, activation runs the base ShowActivity
 * coroutine with the STICK_SWORD item and its ordered sounds. Only when that activity finishes
 * does it hide the renderer and mark the sword picked.
 */
using System.Collections.Generic;
using UnityEngine;

public class StickSword : ActivatableObject
{
    [System.Serializable]
    private class State : ScriptState
    {
        public bool isPicked;
    }

    private State state = new State();

    public Renderer renderer;
    public List<VolumedAudioClip> swordSoundsOrder;

    //***********************************************************

    public override ScriptState SaveToState()
    {
        return state;
    }

    //***********************************************************

    protected override ActivationResult ActivateInternal()
    {
        if (!state.isPicked)
        {
            StartCoroutine(
                ShowActivity(
                    after: () =>
                    {
                        renderer.enabled = false;
                        // Until this callback runs, isPicked stays false, so Predict and
                        // activation still succeed while the activity plays.
                        state.isPicked = true;
                    },
                    item: ItemName.STICK_SWORD,
                    itemUseSounds: swordSoundsOrder));

            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    //***********************************************************

    public override ActivationResult Predict()
    {
        if (!state.isPicked)
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    //***********************************************************

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        renderer.enabled = !state.isPicked;
    }

    //***********************************************************
}
