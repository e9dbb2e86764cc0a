/*
 * An egg holding a JabberwockyItem. On activation it plays the birth animation and its sound,
 * marks itself opened, and starts a coroutine. The coroutine shows the creature, waits one second,
 * switches it to idle and runs the "brokenEgg" dialog, making the creature pickable only when that
 * dialog ends. Awake puts the creature into its inside-egg animation. The opened flag is saved:
 * loading an opened egg jumps the animator straight to the Opened state with the creature
 * pickable; otherwise the creature goes back into the egg and is made unpickable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JabberwockyEgg : ActivatableObject
{
    [System.Serializable]
    public class State : ScriptState
    {
        public bool isOpened;
    }

    public JabberwockyItem jabberWocky;
    public Animator animator;
    public AudioSource audioSource;

    private bool isOpened;

    private const string BIRTH_ANIMATOR_TRIGGER = "Birth";
    private const string OPENED_ANIMATION_STATE = "Opened";
    private const string EGG_DIALOG = "brokenEgg";
    //***********************************************************

    public override void Awake()
    {
        base.Awake();
        jabberWocky.PlayInsideEggAnimation();
    }

    //***********************************************************

    protected override ActivationResult ActivateInternal()
    {
        if (!isOpened)
        {
            animator.SetTrigger(BIRTH_ANIMATOR_TRIGGER);
            StartCoroutine(SetJabberwockyPickableRoutine());
            // SetOpened runs right after the coroutine starts, so a second activation during the
            // one-second wait already fails.
            SetOpened();
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    //***********************************************************

    public override ActivationResult Predict()
    {
        if (!isOpened)
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    //***********************************************************

    private IEnumerator SetJabberwockyPickableRoutine()
    {
        jabberWocky.SetVisible(true);
        yield return new WaitForSeconds(1f);
        jabberWocky.Idle();

        DialogManager.RunDialog(EGG_DIALOG, after:() =>
        {
            // SetPickable enables the item component, which JabberwockyItem.Predict requires
            // before it reports success.
            jabberWocky.SetPickable(true);
        });
    }

    //***********************************************************

    public override ScriptState SaveToState()
    {
        return new State()
        {
            isOpened = isOpened
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        var state = scriptState as State;
        if (state != null)
        {
            isOpened = state.isOpened;
            if (isOpened)
            {
                jabberWocky.SetPickable(true);
                // Playing the Opened state directly skips the birth animation, because a loaded
                // egg is already open.
                animator.Play(OPENED_ANIMATION_STATE);
            }
            else
            {
                jabberWocky.PlayInsideEggAnimation();
                jabberWocky.SetPickable(false);
            }
        }
    }

    //***********************************************************

    private void SetOpened()
    {
        audioSource.Play();
        isOpened = true;
    }

    //***********************************************************
}
