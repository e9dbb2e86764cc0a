/*
 * Door that opens once the WallCoverOpened fact exists and then disables its child collider so the
 * way is clear; the opened flag is saved and restored.
 */
using Assets.Scripts.MySceneScripts.Ch4___tutorial_level___rescue;
using System;
using UnityEngine;

public class Door : DieWithGloryScript 
{
    private const string OPEN_ANIMATOR_TRIGGER = "Open";
    private const string CLOSED_ANIMATOR_STATE = "Closed";
    private const string OPENED_ANIMATOR_STATE = "Opened";

    public bool opened;
    private Animator animator;

    public override void Awake()
    {
        base.Awake();

        animator = GetComponent<Animator>();
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        // Restoring jumps the animator straight to the final state and sets the collider, with no
        // trigger and no sound.
        var state = scriptState as DoorState;
        opened = state.opened;
        GetComponentInChildren<Collider2D>().enabled = !opened;
        animator.Play(opened ? OPENED_ANIMATOR_STATE : CLOSED_ANIMATOR_STATE);
    }

    public override ScriptState SaveToState()
    {
        return new DoorState
        {
            opened = opened
        };
    }

    private void Update()
    {
        // Polled every frame; the opened check makes the trigger and the sound fire only on the
        // first frame the fact is seen.
        if (LevelManager.ContainsFact(Fact.WallCoverOpened) && !opened)
        {
            opened = true;
            animator.SetTrigger(OPEN_ANIMATOR_TRIGGER);
            GetComponent<AudioSource>().Play();
            GetComponentInChildren<Collider2D>().enabled = !opened;
        }
    }

    [Serializable]
    public class DoorState : ScriptState
    {
        public bool opened;
    }
}
