/*
 * Controls the ship engine's sound and animation, with the running flag as its saved state.
 * StartEngine starts the engine and records a fact. BlastEngine stops it, plays the explosion and
 * knocks the player down, but only once and only after the ship has been attacked from below.
 */
using System;
using UnityEngine;

public class ShipEngine : DieWithGloryScript
{
    public AudioSource audioSource;
    public Animator engineAnimator;

    private const string ENGINE_ANIMATOR_WORKING_TRIGGER = "Working";
    private const string ENGINE_ANIMATOR_BLAST_TRIGGER = "Explode";

    private State state = new State();
    [Serializable]
    class State : ScriptState
    {
        public bool isWorking;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        // A save restores only the flag and the audio; no animator trigger fires here.
        SetWorkState(state.isWorking);
    }

    public override ScriptState SaveToState()
    {
        return state as ScriptState;
    }

    private void SetWorkState(bool work)
    {
        state.isWorking = work;
        if (work)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }
    }

    public void StartEngine()
    {
        engineAnimator.SetTrigger(ENGINE_ANIMATOR_WORKING_TRIGGER);
        LevelManager.SetFact(Fact.EngineStarted, true);
        SetWorkState(true);
    }

    public void BlastEngine()
    {
        // The EngineExploded fact both records the blast and keeps later calls from repeating it.
        if (LevelManager.ContainsFact(Fact.ShipAttackedFromBottom) && !LevelManager.ContainsFact(Fact.EngineExploded))
        {
            SetWorkState(false);
            engineAnimator.SetTrigger(ENGINE_ANIMATOR_BLAST_TRIGGER);
            SceneManager.vikingControl.LieDownForDuration(1.5f, false);
            LevelManager.SetFact(Fact.EngineExploded, true);
        }
    }
}
