/*
 * Runs a pirate that jumps out, can be hit once by the player, and then flies away. JumpOut shows
 * the body parts and plays the jump animation, which makes activation succeed. Activating plays
 * the hit activity with the viking's controls locked; when it ends, Punch sets the kill trigger
 * and the PirateFight fact, and the axe drops. The animator listener's state-exit callback hides
 * the body and, one second later, raises OnFlyAway. Only the active flag is saved.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class OctoPirate : ActivatableNPC
{
    public OctoPirateSounds sounds;
    public List<VolumedAudioClip> hitSounds;
    const string KILL_ANIMATOR_TRIGGER = "Kill";
    const string JUMP_ANIMATOR_STATE = "JumpOut";
    public AxeLevel5 axe;
    [SerializeField]
    Animator animator;

    public GameObject[] bodyParts;

    public UnityEvent OnFlyAway;

    [Serializable]
    class State : ScriptState
    {
        public bool isActive;
    }
    State state = new State();

    AnimatorStateListener asl;

    public override void Awake()
    {
        base.Awake();
        // Fetched in Awake so the listener exists before OnEnable subscribes to it.
        asl = animator.GetBehaviour<AnimatorStateListener>();
    }

    void OnEnable()
    {
        asl.onStateExit += Kill;
    }

    void OnDisable()
    {
        asl.onStateExit -= Kill;
    }

    public override void Start()
    {
        base.Start();
        SetActive(false);
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        // Stops a pending fly-away delay, so OnFlyAway is not raised after the restored state
        // takes over.
        StopAllCoroutines();
        state = scriptState as State;
        SetActive(state.isActive);
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    protected override ActivationResult ActivateInternal()
    {
        if (state.isActive)
        {
            SceneManager.vikingControl.LockControlsBy(this);
            // Cleared at once, so a second activation during the hit activity fails.
            state.isActive = false;
            StartCoroutine(ShowActivity(null, null, ItemName.HIT, null, () =>
            {
                Punch();
                axe.Drop();
                SceneManager.vikingControl.UnlockControls(this);
            }, hitSounds));
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        if (state.isActive)
            return ActivationResult.Successful;
        return ActivationResult.Failed;
    }

    [ContextMenu("JumpOut")]
    public void JumpOut()
    {
        sounds.PlayCrySound();
        SetActive(true);
        animator.Play(JUMP_ANIMATOR_STATE);
    }

    void SetActive(bool active)
    {
        state.isActive = active;
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].SetActive(active);
        }
    }

    void Kill(AnimatorStateInfo asi)
    {
        SetActive(false);
        StartCoroutine(KillRoutine());
    }

    [ContextMenu("Punch")]
    public void Punch()
    {
        sounds.PlayFlyAwaySound();
        animator.SetTrigger(KILL_ANIMATOR_TRIGGER);
        LevelManager.SetFact(Fact.PirateFight, true);
    }

    IEnumerator KillRoutine()
    {
        yield return new WaitForSeconds(1f);
        OnFlyAway.Invoke();
    }
}
