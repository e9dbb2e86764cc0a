/*
 * Bard NPC that talks, fetches the jabberwocky and runs away along waypoint paths. Activation
 * always plays a dialog whose variant depends on the Bard story trigger, with a follow-up dialog
 * if the player lacks the jabberwocky sword. The Bring methods lock the viking's controls and
 * start a walk, and PlaceToStartPosition unlocks them and restores the position captured in Awake.
 * Only the drunk flag is saved, and on load it is applied to the animator.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BardLevel4 : ActivatableNPC
{
    [Serializable]
    class BardState : ScriptState
    {
        public bool drunk;
    }

    public WayPoint templeJabWay;
    public WayPoint boilerJabWay;
    public WayPoint endingWay;
    public WayPointWalker walker;
    public JabberwockyRopeArea[] searchRopes;
    public JabberwockyItem jabberwocky;

    const string BARD_DIALOG = "bard";
    const string BARD_ANGRY_DIALOG = "bardAngry";
    const string BARD_SWORD_DIALOG = "bardSword";
    const string BARD_SWORD_ANGRY_DIALOG = "bardSwordAngry";

    [SerializeField] Animator animator;

    /// <summary>
    /// Only LoadFromState sets this, since the setter is private.
    /// </summary>
    public bool Drunk { get; private set; }

    const string DRUNK_ANIMATOR_BOOL = "Drunk";
    const string RUN_AWAY_ANIMATOR_TRIGGER = "RunAway";
    const string RUN_ANIMATOR_TRIGGER = "Run";
    const string TALK_ANIMATOR_BOOL = "Talk";
    const string DIE_ANIMATOR_TRIGGER = "Die";
    const string IDLE_ANIMATOR_STATE = "bd_idle";

    /// <summary>
    /// Seconds the run-away animation plays before the walk along the ending path starts.
    /// </summary>
    const float SCARE_TIMER = 0.6f;

    Vector3 startPosition;

    public override void Awake()
    {
        base.Awake();

        startPosition = transform.position;
    }

    protected override ActivationResult ActivateInternal()
    {
        RunDefaultDialog();
        return ActivationResult.Dialog;
    }

    public override ActivationResult Predict()
    {
        return ActivationResult.Dialog;
    }

    public void Talk(bool isTalking)
    {
        animator.SetBool(TALK_ANIMATOR_BOOL, isTalking);
    }

    public void Die()
    {
        animator.SetTrigger(DIE_ANIMATOR_TRIGGER);
    }

    /// <summary>
    /// Each key depends on whether the Bard trigger equals BardLike. The second key is chosen
    /// inside the callback, so it sees the trigger as it is when the first dialog ends. Talk stays
    /// true until the last dialog finishes.
    /// </summary>
    void RunDefaultDialog()
    {
        Talk(true);
        var startKey = 
            Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.Bard) == StoryEventName.BardLike
            ? BARD_DIALOG
            : BARD_ANGRY_DIALOG;

        SceneManager.Dialogs.script.many(startKey, after: () =>
        {
            if (!SceneManager.inventory.Contains(ItemName.SWORD_JABBERWOCKY))
            {
                Talk(true);
                var key =
                    Singleton<LevelManager>.Instance.GetTriggerValue(TriggerName.Bard) ==
                    StoryEventName.BardLike
                    ? BARD_SWORD_DIALOG
                    : BARD_SWORD_ANGRY_DIALOG;

                SceneManager.Dialogs.script.many(key, after: () => { Talk(false); });
            }
            else
            {
                Talk(false);
            }
        });
    }

    /// <summary>
    /// Deactivates only the first active rope area, if there is one; with none active, nothing
    /// changes.
    /// </summary>
    void FindAndPickJabberwocky()
    {
        for (int i = 0; i < searchRopes.Length; ++i)
        {
            if (searchRopes[i].IsActive)
            {
                searchRopes[i].SetActive(false);
                break;
            }
        }
    }

    public void BringJabberwockyToTemple()
    {
        SceneManager.vikingControl.LockControlsBy(this);

        FindAndPickJabberwocky();

        animator.SetTrigger(RUN_AWAY_ANIMATOR_TRIGGER);

        // Teleports to the temple waypoint before walking; the boiler variant does not move the
        // transform.
        transform.position = templeJabWay.transform.position;

        walker.startWayPont = templeJabWay;
        walker.StartWalk();
    }

    [ContextMenu("BringJabberwockyToBoiler")]
    public void BringJabberwockyToBoiler()
    {
        SceneManager.vikingControl.LockControlsBy(this);

        FindAndPickJabberwocky();

        animator.SetTrigger(RUN_ANIMATOR_TRIGGER);
        Talk(false);
        walker.startWayPont = boilerJabWay;
        walker.StartWalk();
    }

    public void PutJabberwocky()
    {
        SceneManager.vikingControl.Smile();

        // The jabberwocky is dropped at the bard's position with zero rotation and made visible,
        // pickable and idle, and a fact records it.
        jabberwocky.transform.position = transform.position;
        jabberwocky.transform.localEulerAngles = Vector3.zero;
        jabberwocky.SetVisible(true);
        jabberwocky.SetPickable(true);
        jabberwocky.Idle();
        LevelManager.SetFact(Fact.BardBroughtJabberwocky);
    }

    public void PlaceToStartPosition()
    {
        // Releases the control lock taken by BringJabberwockyToTemple or BringJabberwockyToBoiler,
        // both of which lock with this same object as owner.
        SceneManager.vikingControl.UnlockControls(this);
        transform.position = startPosition;
        transform.localScale = Vector3.one;
        animator.Play(IDLE_ANIMATOR_STATE);
    }

    public void RunAway()
    {
        StartCoroutine(ScareAndRunRoutine());
    }

    IEnumerator ScareAndRunRoutine()
    {
        animator.SetTrigger(RUN_AWAY_ANIMATOR_TRIGGER);
        yield return new WaitForSeconds(SCARE_TIMER); 
        walker.startWayPont = endingWay;
        walker.StartWalk();
    }

    public override ScriptState SaveToState()
    {
        var state = new BardState();
        state.drunk = Drunk;
        return state;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        var state = scriptState as BardState;
        if (state != null)
        {
            // Drunk and the animator bool are set together so the pose matches the loaded value; a
            // state of another type is ignored.
            Drunk = state.drunk;
            animator.SetBool(DRUNK_ANIMATOR_BOOL, Drunk);
        }
    }
}
