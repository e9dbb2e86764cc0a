/*
 * Drives a boat that starts hidden, then flies along waypoints and plays two scripted boarding
 * scenes. Its visibility is one saved flag: SetActive writes the flag and toggles every body part,
 * and Start, StartFlying and LoadFromState all go through it. Each frame, Update copies the
 * walker's fly progress into the animator. The boarding coroutines pause the walker, lock player
 * controls and hold the camera offer, using this object as the lock key, and release both before
 * they finish.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class SafeBoat : DieWithGloryScript
{
    public AudioSource audioSource;
    public AudioClip hatchSound;
    public Animator animator;
    public SmoothWayPointWalker walker;
    public UnityEvent onFirstBoarding;
    public UnityEvent onWaitingEnd;
    public UnityEvent onSecondBoarding;
    public GameObject[] bodyParts;
    [SerializeField]
    private CameraOffer cameraOffer;
    [SerializeField]
    private AudioClip battleCry;
    private const string OPEN_PERISCOPE_ANIMATOR_TRIGGER = "OpenP";
    private const string OPEN_SMALL_HATCH_TRIGGER = "OpenSH";
    private const string OPEN_BIG_HATCH_TRIGGER = "OpenBH";
    /// <summary>
    /// Filled in Start, and Start runs before the first Update, so Update never reads it unset.
    /// </summary>
    private int ANIMATOR_FLY_HASH;

    /// <summary>
    /// Persisted through SaveToState, which returns this same instance and does not build a new
    /// one.
    /// </summary>
    private State state = new State();
    [System.Serializable]
    class State : ScriptState
    {
        public bool isActive;
    }

    private void SetActive(bool active)
    {
        state.isActive = active;
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i].SetActive(active);
        }
    }

    public override void Start()
    {
        base.Start();
        SetActive(false);
        ANIMATOR_FLY_HASH = Animator.StringToHash("FlyProgress");
    }

    [ContextMenu("StartFlying")]
    public void StartFlying()
    {
        SetActive(true);
        walker.StartWalk();
    }

    private void Update()
    {
        this.animator.SetFloat(ANIMATOR_FLY_HASH, this.walker.GetFlyProgress());
    }

    public void WaitForPirateFight()
    {
        StartCoroutine(WaitForPirateFightRoutine());
    }

    /// <summary>
    /// Polls the fact store once a second and keeps the walker stopped until the pirate fight fact
    /// appears; if the fact is already set, the loop never yields and the boat resumes at once.
    /// </summary>
    private IEnumerator WaitForPirateFightRoutine()
    {
        walker.StopWalk();
        while (!LevelManager.ContainsFact(Fact.PirateFight))
        {
            yield return new WaitForSeconds(1f);
        }
        walker.StartWalk();
        onWaitingEnd.Invoke();
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        SetActive(state.isActive);
    }

    public override ScriptState SaveToState()
    {
        return state as ScriptState;
    }

    public void FirstBoarding()
    {
        StartCoroutine(FirstBoardingRoutine());
    }

    private IEnumerator FirstBoardingRoutine()
    {
        walker.StopWalk();
        audioSource.PlayOneShot(battleCry);
        // Waits as long as the inside-hold fact is present, checking once a second, then waits 2
        // more seconds before the scene takes control.
        while (LevelManager.ContainsFact(Fact.InsideHold))
        {
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(2f);
        // From here the scene runs about 5.5 s: 2 s for the periscope, 1 s for the hatch, then 0.5
        // s after the walk resumes; controls and the camera offer are released only at the end.
        SceneManager.vikingControl.LockControlsBy(this);

        cameraOffer.valueSetter.Active = true;
        animator.SetTrigger(OPEN_PERISCOPE_ANIMATOR_TRIGGER);
        yield return new WaitForSeconds(2f);

        audioSource.PlayOneShot(hatchSound);
        animator.SetTrigger(OPEN_SMALL_HATCH_TRIGGER);
        yield return new WaitForSeconds(1f);

        walker.StartWalk();
        onFirstBoarding.Invoke();
        yield return new WaitForSeconds(0.5f);

        cameraOffer.valueSetter.Active = false;
        SceneManager.vikingControl.UnlockControls(this);
    }

    public void SecondBoarding()
    {
        StartCoroutine(SecondBoardingRoutine());
    }

    private IEnumerator SecondBoardingRoutine()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        cameraOffer.valueSetter.Active = true;
        yield return new WaitForSeconds(1f);

        animator.SetTrigger(OPEN_BIG_HATCH_TRIGGER);
        audioSource.PlayOneShot(hatchSound);
        yield return new WaitForSeconds(1f);

        onSecondBoarding.Invoke();
        yield return new WaitForSeconds(1f);
        
        cameraOffer.valueSetter.Active = false;
        SceneManager.vikingControl.UnlockControls(this);
    }
}
