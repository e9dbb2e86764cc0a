/*
 * Models a rock that plays a sound and a fall animation when FallDown is called; only whether it
 * has fallen is saved. The static easyMode flag is shared by every rock. VikingFloatingPlatform
 * reads it, together with rockDamage, slowDuration and slowRate, when a rock hits the platform.
 */
using System;
using UnityEngine;

public class LavaRock : DieWithGloryScript
{
	public static bool easyMode = false;
    public float rockDamage = 1f;
    public float slowDuration;
    public float slowRate;
    private Animator animator;
    private bool isFallen;
    private const string FALL_ANIMATOR_TRIGGER = "Fall";
    private const string IDLE_ANIMATOR_STATE = "Idle";

    public override void Awake()
    {
        base.Awake();

        animator = GetComponent<Animator>();
    }

    public void FallDown()
    {
        isFallen = true;
        GetComponent<AudioSource>().Play();
        animator.SetTrigger(FALL_ANIMATOR_TRIGGER);
    }

    [Serializable]
    class State : ScriptState
    {
        public bool isFallen;
    }

    public override ScriptState SaveToState()
    {
        // Each save builds a new State, so later changes do not affect states already saved.
        return new State { isFallen = this.isFallen };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        var savedState = scriptState as State;
        if (savedState != null)
        {
            isFallen = savedState.isFallen;

            // On load, a rock that has not fallen is forced back to Idle so it appears in place
            // again; a fallen rock keeps its current animator state. States of another type are
            // ignored.
            if (!isFallen)
            {
                animator.Play(IDLE_ANIMATOR_STATE);
            }
        }
    }
}
