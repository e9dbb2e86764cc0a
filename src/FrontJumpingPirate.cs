/*
 * Stages a pirate jumping from a small boat onto the main ship in two animated phases. Jump
 * records the jump in the saved state, then after a delay plays a cry and triggers the first-phase
 * animator. When the listener on that animator reports a state exit, the handler subscribed in
 * OnEnable shows the ship body and starts the second-phase animation. Loading restores which body
 * is shown, and it goes straight to the hanging pose if the jump already happened.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FrontJumpingPirate : DieWithGloryScript
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip jumpSound;
    [SerializeField] private AudioClip crySound;
    [SerializeField] private GameObject bodyOnSafeBoat;
    [SerializeField] private GameObject bodyOnMainShip;
    [SerializeField] private Animator firstPhaseAnimator;
    [SerializeField] private Animator secondPhaseAnimator;

    Coroutine jumpRoutine;
    AnimatorStateListener asl;

    private const string JUMP_ANIMATOR_TRIGGER = "JumpPirate_1";
    private const string HANGING_ANIMATOR_STATE = "Handle";

    public override void Awake()
    {
        base.Awake();
        //Connecting to switch body animation event
        asl = firstPhaseAnimator.GetBehaviour<AnimatorStateListener>();
        SwitchSecondPhaseBody(false);
    }

    void OnEnable()
    {
        asl.onStateExit += SwitchAnimatedBody;
    }

    private void OnDisable()
    {
        asl.onStateExit -= SwitchAnimatedBody;
    }

    private void SwitchAnimatedBody(AnimatorStateInfo asi)
    {
        SwitchSecondPhaseBody(true);
        secondPhaseAnimator.SetTrigger(JUMP_ANIMATOR_TRIGGER);
    }

    FrontJumpingPirate.State state = new FrontJumpingPirate.State();

    protected override void LoadFromState(ScriptState scriptState)
    {
        // Stops a pending delayed jump so that it cannot trigger the first phase after the loaded
        // state has been applied.
        if (jumpRoutine != null) StopCoroutine(jumpRoutine);
        state = scriptState as FrontJumpingPirate.State;
        bodyOnSafeBoat.SetActive(!state.isJumped);
        SwitchSecondPhaseBody(state.isJumped);

        if (state.isJumped)
            secondPhaseAnimator.Play(HANGING_ANIMATOR_STATE);
    }

    [System.Serializable]
    class State : ScriptState
    {
        public bool isJumped;
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    public void Jump(float delay)
    {
        // The flag is set before the delay elapses, so a save taken during the wait already
        // records the jump.
        state.isJumped = true;
        jumpRoutine = StartCoroutine(JumpRoutine(delay));
    }

    IEnumerator JumpRoutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        audioSource.PlayOneShot(crySound);
        firstPhaseAnimator.SetTrigger(JUMP_ANIMATOR_TRIGGER);
    }

    void SwitchSecondPhaseBody(bool active)
    {
        bodyOnSafeBoat.SetActive(!active);
        bodyOnMainShip.gameObject.SetActive(active);
        audioSource.PlayOneShot(jumpSound);
    }
}
