/*
 * Links a valve to a gear in a puzzle. Open sets the valve and its gear to the same state, while
 * Switch flips the valve and toggles its gear and that gear's neighbors, so a gear's rotation can
 * differ from its own valve. Saving therefore keeps the valve flag and the gear's rotation
 * separate.
 */
using UnityEngine;
using System.Collections;
using System;

public class PuzzleValve : Valve
{
    [Serializable]
    class State : ScriptState
    {
        public bool isOpened;
        public bool gearRotating;
    }

    public int index;
    public PuzzleGear gear;

    bool isOpened;
    bool isBusy;

    public override void Open(bool open)
    {
        base.Open(open);
        isOpened = open;
        if (open)
        {
            gear.StartRotation();
        }
        else
        {
            gear.StopRotation();
        }
    }

    /// <summary>
    /// Each call toggles this gear and each neighbor once, so two calls in a row restore them all.
    /// </summary>
    public void Switch()
    {
        isOpened = !isOpened;
        base.Open(isOpened);
        gear.SwitchRotation(true);
    }

    IEnumerator SwitchRoutine()
    {
        isBusy = true;
        isOpened = !isOpened;
        base.Open(isOpened);
        yield return new WaitForSeconds(0.5f);

        gear.SwitchRotation(true);
        isOpened = !isOpened;
        base.Open(isOpened);
        yield return new WaitForSeconds(0.5f);
        isBusy = false;
    }


    public override ScriptState SaveToState()
    {
        return new State() { isOpened = isOpened, gearRotating = gear.IsRotating };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        State state = scriptState as State;
        if (state != null)
        {
            isOpened = state.isOpened;
            // The gear takes its saved rotation, which a neighbor's switch may have flipped.
            if (state.gearRotating)
            {
                gear.StartRotation();
            }
            else
            {
                gear.StopRotation();
            }
        }
    }
}
