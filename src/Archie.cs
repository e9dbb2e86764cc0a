/*
 * Stages a character that interrupts the player after a fail. PrepareForDialogue locks the
 * viking's controls, moves and turns the body to the location registered for that fail, and
 * triggers the Interrupt animation. Entering the ArchieTalking animator state starts the fail
 * dialogue, and the end of that dialogue runs the caller's continuation and triggers Hide. Leaving
 * the ArchieHide state moves the character back to the Fail.NONE location and unlocks the
 * controls. currentFail and afterDialogue carry data between these animator-driven steps.
 */
using System;
using FancyScrollView.Scripts;
using UnityEngine;

public class Archie : DieWithGloryScript
{
    public LocalizedAudioClip[] failSounds;
    private ArchieLocationManager locationManager;
    public CameraOrderSetter cameraOrderSetter;
    private Animator animator;
    private Transform archieBodyObject;
    private AudioSource audioSource;

    public State state;
    
    private const string INTERRUPT_ANIMATOR_TRIGGER = "Interrupt";
    private const string HIDE_ANIMATOR_TRIGGER = "Hide";
    
    private Fail currentFail;
    private Action afterDialogue = () => { };

    #region serialization

    [Serializable]
    public class State : ScriptState
    {
        public bool cameraOrderSetterActive;
    }

    /// <summary>
    /// The direct cast throws if a state of another type is passed in.
    /// </summary>
    protected override void LoadFromState(ScriptState scriptState)
    {
        state = (State) scriptState;
        cameraOrderSetter.Active = state.cameraOrderSetterActive;
    }

    public override ScriptState SaveToState()
    {
        state.cameraOrderSetterActive = cameraOrderSetter.Active;
        return state;
    }

	#endregion
	
    public override void Awake()
    {
        base.Awake();
        SceneManager.archie = this;
        animator = GetComponentInChildren<Animator>();
        audioSource = GetComponent<AudioSource>();

        if (archieBodyObject == null)
        {
            archieBodyObject = transform.Find("Archie");
        }

        cameraOrderSetter = new CameraOrderSetter(2, false, new CameraOrder(transform, 1f));
    }

    public override void Start()
    {
        base.Start();
        animator.GetBehaviour<ArchieTalking>().onStateEnter += StorylineFailDialogue;
        animator.GetBehaviour<ArchieHide>().onStateExit += ResetPosition;
        locationManager = FindObjectOfType<ArchieLocationManager>();
        
        FindObjectOfType<CameraFollow>().orderProvider.AddValueSetter(cameraOrderSetter);
        // Calling ResetPosition here places the character at the idle location. This needs a
        // Fail.NONE location to exist, as GetLocationForFail returns null otherwise.
        ResetPosition();
    }

    public void PrepareForDialogue(Fail fail, Action after)
    {
        SceneManager.vikingControl.LockControlsBy(this);
        currentFail = fail;
        afterDialogue = after;

        ArchieDialogueLocation location = locationManager.GetLocationForFail(fail);
        transform.position = location.transform.position;
        Debug.LogFormat("Set archie transform to {0}", location.transform.Path());
        // Facing right mirrors the z scale and turns the body 180 degrees about the vertical axis.
        archieBodyObject.localScale = new Vector3(1, 1, location.faceRight ? -1 : 1);
        archieBodyObject.rotation = Quaternion.AngleAxis(location.faceRight ? 180 : 0, Vector3.up);
        
        animator.SetTrigger(INTERRUPT_ANIMATOR_TRIGGER);
        cameraOrderSetter.Active = true;
    }

    private void FinishInterrupt()
    {
        currentFail = Fail.NONE;
        afterDialogue = null;
        animator.SetTrigger(HIDE_ANIMATOR_TRIGGER);
    }
    
    private void ResetPosition()
    {
        cameraOrderSetter.Active = false;
        
        ArchieDialogueLocation location = locationManager.GetLocationForFail(Fail.NONE);
        transform.position = location.transform.position;

        SceneManager.vikingControl.UnlockControls(this);
    }

    private void StorylineFailDialogue()
    {
        cameraOrderSetter.Active = false;
        PlayRandomFailDialogSound();
        SceneManager.Dialogs.script.many(currentFail.GetStringValue(), after: () =>
        {
            // The continuation runs before FinishInterrupt clears it.
            afterDialogue?.Invoke();
            FinishInterrupt();
        });
    }
    
    private void PlayRandomFailDialogSound()
    {
        // Random.Range with integer bounds excludes the upper bound, so any index from 0 to
        // Length-1 can be picked. failSounds must not be empty.
        var clip = failSounds[UnityEngine.Random.Range(0, failSounds.Length)].GetValue();
        audioSource.PlayOneShot(clip.clip);
    }
}
