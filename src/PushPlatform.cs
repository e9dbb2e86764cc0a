/*
 * An animated platform whose animator is frozen at speed 0 on Awake and released after startDelay
 * seconds. Init caches the animator, the collider, an optional AudioSource and the
 * AnimatorStateListener behaviours, and is guarded so repeated calls do nothing; DisablePlatform
 * calls it so that it works even before Awake. Each state entry reported by those listeners plays
 * a random clip. A disabled platform jumps to the Disabled state with its collider off, and the
 * private collider toggles become no-ops.
 */
using System.Collections;

using UnityEngine;

[RequireComponent(typeof(Collider2D), typeof(Animator))]
public class PushPlatform : MonoBehaviour {

    public StoryEventName storyEventCondition;
    public float startDelay;
    [HideInInspector] public Animator animator;
    [HideInInspector] public Collider2D collider;
    private AudioSource audioSource;
    public AudioClip[] sounds;

    private AnimatorStateListener[] asl;

    private bool disabled = false;
    private bool initialized = false;

     private const string DISABLED_ANIMATOR_STATE = "Disabled";
    //*********************************************************

    void Awake() {
        Init();

        // Speed 0 holds the animation in place until StartAnimation sets it back to 1.
        animator.speed = 0;
        StartCoroutine(StartAnimation());
    }

    //*********************************************************

    public void Init()
    {
        if (initialized)
        {
            return;
        }

        animator = GetComponent<Animator>();
        collider = GetComponent<Collider2D>();
        asl = animator.GetBehaviours<AnimatorStateListener>();
        audioSource = GetComponent<AudioSource>();

        initialized = true;
    }

    //*********************************************************

    public void DisablePlatform()
    {
        Init();
        animator.Play(DISABLED_ANIMATOR_STATE);
        DeactivateCollider();
        // The flag is set after DeactivateCollider, because that call returns early once disabled
        // is true and would leave the collider on.
        disabled = true;
    }

    //*********************************************************

    void OnEnable()
    {
        // Depends on asl having been filled by Init in Awake; Unity calls Awake before OnEnable on
        // an active object.
        for (int i = 0; i < asl.Length; i++)
        {
            asl[i].onStateEnter += HandleStateAnimatorStateChange;
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < asl.Length; i++)
        {
            asl[i].onStateEnter -= HandleStateAnimatorStateChange;
        }
    }


    //*********************************************************


    IEnumerator StartAnimation() {
        yield return new WaitForSeconds(startDelay);
        animator.speed = 1;
    }

    //*********************************************************

    void HandleStateAnimatorStateChange(AnimatorStateInfo stateInfo)
    {
        PlayRandomSound();
    }

    //*********************************************************

    private void PlayRandomSound()
    {
        // Skips the sound when there is no AudioSource on the object or no clips are assigned.
        if (audioSource != null && sounds.Length > 0)
        {   
            audioSource.Stop();
            audioSource.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
        }
    }

    //*********************************************************

    private void ActivateCollider()
    {
        if (disabled)
        { 
            return;
        }

        collider.enabled = true;
    }

    //*********************************************************

    private void DeactivateCollider()
    {
        if (disabled)
        {
            return;
        }

        collider.enabled = false;
    }

    //*********************************************************

}
