/*
 * Provides the shared base for a character that reacts to level facts and plays wound, heal, kill,
 * run and idle animations. Subclasses override RespondToFact to handle facts announced while the
 * object is enabled. Wound and Heal keep the isWound flag in step with the MelWound and MelSaved
 * facts, and PlaceToWheel moves the character to the wheel waypoint and walks on from there.
 */
using UnityEngine;

public abstract class MelLevel5 : ActivatableNPC
{
    [SerializeField] private Animator animator;
    [SerializeField] protected WayPointWalker walker;
    [SerializeField] protected WayPoint wheelPoint;
    [SerializeField] protected CameraOffer cameraOffer;

    protected bool isBusy = false;
    protected bool isWound = false;

    protected const string CANNON_GEARS_DIALOG = "melGears";
    private const string WOUND_ANIMATOR_TRIGGER = "Wound";
    private const string KILL_ANIMATOR_TRIGGER = "Kill";
    private const string HEAL_ANIMATOR_TRIGGER = "Heal";
    private const string RUN_ANIMATOR_TRIGGER = "Run";
    private const string IDLE_ANIMATOR_TRIGGER = "Idle";


    void OnEnable()
    {
        Singleton<LevelManager>.Instance.OnFactDone += RespondToFact;
    }

    void OnDisable()
    {
        // Skips unsubscribing when no manager instance is available.
        if (Singleton<LevelManager>.Instance != null)
            Singleton<LevelManager>.Instance.OnFactDone -= RespondToFact;
    }

    protected virtual void RespondToFact(Fact fact)
    {

    }

    public void Wound()
    {
        isWound = true;
        animator.SetTrigger(WOUND_ANIMATOR_TRIGGER);
        LevelManager.SetFact(Fact.MelWound);
    }

    public void Heal()
    {
        isWound = false;
        LevelManager.SetFact(Fact.MelSaved);
        // Clears the wound fact after recording the rescue, then returns to idle; unlike Wound, it
        // has no trigger of its own.
        LevelManager.SetFact(Fact.MelWound, false);
        Idle();
    }

    public void Kill()
    {
        animator.SetTrigger(KILL_ANIMATOR_TRIGGER);
    }

    public void Idle()
    {
        animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);
    }

    public void Run()
    {
        animator.SetTrigger(RUN_ANIMATOR_TRIGGER);
    }

    public void SetBusy(bool busy)
    {
        isBusy = busy;
    }

    public void PlaceToWheel()
    {
        transform.position = wheelPoint.transform.position;
        walker.startWayPont = wheelPoint;
        walker.StartWalk(false);
    }
}
