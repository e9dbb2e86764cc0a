/*
 * A pickable creature that is both an inventory item and a scene object. Activation succeeds only
 * while it has no parent transform and is not picked. Picking adds the JABBERWOCKY item, sets the
 * JabberwockyFound fact and hides the creature; if it was already hidden, it is only marked
 * picked. Hang, Idle and Eat fire animator triggers. Hang and Idle also start a looping coroutine
 * that plays random clips from their set, and each start, egg animation or hide stops the previous
 * loop. The hidden and picked flags are saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JabberwockyItem : ActivatableObject
{
    [System.Serializable]
    public class State : ScriptState
    {
        public bool isHided;
        public bool isPicked;
    }
    
    public AudioSource audioSource;
    public Animator animator;

    public GameObject jabberwocky;
    public AudioClip[] idleSounds;
    public AudioClip[] hangSounds;
    public AudioClip eatingSound;

    private bool isHided;
    private bool isPicked;
    private Coroutine audioRoutine;

    private const string HANG_ANIMATOR_TRIGGER = "Hang";
    private const string IDLE_ANIMATOR_TRIGGER = "Idle";
    private const string EAT_ANIMATOR_TRIGGER  = "Eat";
    private const string EGG_ANIMATOR_TRIGGER  = "Egg";
    //***********************************************************

    protected override ActivationResult ActivateInternal()
    {
        // A parent here means JabberwockyRopeArea has hung the creature under its own transform,
        // and that area's activation handles picking it back.
        if(this.transform.parent == null && !isPicked)
        {
            Pick();
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    //***********************************************************

    public override ActivationResult Predict()
    {
        // Also requires the component to be enabled, the flag SetPickable toggles.
        if (this.transform.parent == null && !isPicked && enabled)
        {
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    //***********************************************************

    public void Pick()
    {
        if (!isHided)
        {
            LevelManager.SetFact(Fact.JabberwockyFound, true);
            SceneManager.inventory.Pick(new Item(ItemName.JABBERWOCKY));
            SetVisible(false);
        }

        isPicked = true;
    }

    public void Hang()
    {
        animator.SetTrigger(HANG_ANIMATOR_TRIGGER);

        if (audioRoutine != null)
        {
            StopCoroutine(audioRoutine);
        }

        // Hanging clears isPicked, so the creature can be picked again from the rope.
        isPicked = false;
        audioRoutine = StartCoroutine(AudioRoutine(hangSounds));
    }

    public void Eat()
    {
        animator.SetTrigger(EAT_ANIMATOR_TRIGGER);
        audioSource.PlayOneShot(eatingSound);
    }

    public void Idle()
    {
        animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);

        if (audioRoutine != null)
        {
            StopCoroutine(audioRoutine);
        }

        audioRoutine = StartCoroutine(AudioRoutine(idleSounds));
    }

    private IEnumerator AudioRoutine(AudioClip[] clips)
    {
        while (true)
        {
            // Waits a random 5 to 11 seconds between clips.
            yield return new WaitForSeconds(Random.Range(5f, 11f));
            // The int overload excludes the upper bound, so with 3 clips the index is 0, 1 or 2.
            audioSource.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        }        
    }

    public void PlayInsideEggAnimation()
    {
        animator.SetTrigger(EGG_ANIMATOR_TRIGGER);
        if (audioRoutine != null)
        {
            StopCoroutine(audioRoutine);
        }
    }

    //***********************************************************

    public void SetVisible(bool visible)
    {
        // Hiding also stops the sound loop, so a hidden creature makes no idle or hang sounds.
        isHided = !visible;
        jabberwocky.SetActive(visible);

        if (!visible && audioRoutine != null)
        {
            StopCoroutine(audioRoutine);
        }
    }

    //***********************************************************

    public override ScriptState SaveToState()
    {
        return new State()
        {
            isHided = isHided,
            isPicked = isPicked
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        var state = scriptState as State;
        if (state != null)
        {
            SetVisible(!state.isHided);
            isPicked = state.isPicked; 
        }
    }

    //***********************************************************

    public void SetPickable(bool pickable)
    {
        enabled = pickable;
    }

    //***********************************************************
}
