/*
 * Opens the panel once DoorLeverSwitched is set, playing a sound and setting the Opened bool. When
 * the animator enters its WallCoverOpened behaviour state, the WallCoverOpened fact is recorded,
 * which GhostPotion.Predict requires. The opened flag is saved, and on load it is restored and
 * applied to the animator.
 */
using System;
using UnityEngine;

public class WallPanel : DieWithGloryScript
{
    private bool opened;

    [Serializable]
    public class WallPanelState : ScriptState
    {
        public bool opened;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        var savedState = scriptState as WallPanelState;

        opened = savedState.opened;
        GetComponent<Animator>().SetBool("Opened", opened);
    }

    public override ScriptState SaveToState()
    {
        return new WallPanelState { opened = opened };
    }

    public override void Start()
    {
        base.Start();

        // The animator must have a WallCoverOpened behaviour, or this subscription fails.
        GetComponent<Animator>().GetBehaviour<WallCoverOpened>().onStateEnter += WallCoverOpened;
    }

    void WallCoverOpened()
    {
        LevelManager.SetFact(Fact.WallCoverOpened, true);
    }

    void Update()
    {
        // Checking opened means the sound and animation start only once.
        if (LevelManager.ContainsFact(Fact.DoorLeverSwitched) && !opened)
        {
            opened = true;
            GetComponent<AudioSource>().Play();
            GetComponent<Animator>().SetBool("Opened", true);
        }
    }
}
