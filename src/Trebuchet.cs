/*
 * Runs a trebuchet that is loaded with a stone and then fired, advancing saved flags in order.
 * Loading spends a stone, records a checkpoint and plays the load animation. Firing locks controls
 * while an activity runs, and after firing a hint dialog shows once. Predict returns the same
 * results without side effects.
 */
using UnityEngine;

public class Trebuchet : ActivatableObject
{

    public AudioSource audioSource;
    public AudioClip fireSound;

    public GameObject armyToFireContainer;

    private ArmyOnMountains targetArmy;

    protected Animator animator;

    private const string LOAD_ANIMATOR_TRIGGER = "Load";
    private const string FIRE_ANIMATOR_TRIGGER = "Fire";

    private const string DEATH_MACHINE_DIALOG = @"catapultTap";
    private const string AIM_TARGET_DIALOG = @"leftCatTarget";

    private const string ON_LOAD_CHECKPOINT = "trebuchetLoaded";

    [System.Serializable]
    protected class TrebuchetState : ScriptState
    {
        public bool loaded;
        public bool fired;
        public bool isHintDialogShowed;
    }

    private TrebuchetState state = new TrebuchetState();

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);

        // A saved state of another type makes this null, and the next line then throws.
        state = scriptState as TrebuchetState;

        if (state.loaded)
        {
            // Replaying GetLoaded restores the CatapultLoaded fact and the load trigger for a
            // restored loaded state. The fired flag is not replayed.
            GetLoaded();
        }
    }

    public override ScriptState SaveToState()
    {
        base.SaveToState();

        // Returns the live state object, so later changes also alter what was handed out.
        return state;
    }

    /// <summary>
    /// The animator is taken here, because a load before Start (and BrokenTrebuchet's Awake)
    /// already sets its triggers.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
    }

    public override void Start()
    {
        base.Start();

        targetArmy = armyToFireContainer.GetComponentInChildren<ArmyOnMountains>();
    }

    protected override ActivationResult ActivateInternal()
    {
        if (!state.loaded)
        {
            if (SceneManager.inventory.Contains(ItemName.STONE))
            {
                Singleton<LevelManager>.Instance.OnCheckPoint(ON_LOAD_CHECKPOINT);

                state.loaded = true;

                SceneManager.inventory.Spend(ItemName.STONE, true);

                GetLoaded();

                return ActivationResult.ItemUse;
            }
            else
            {
                // Without a stone the player only gets a dialog, and the trebuchet stays unloaded.
                SceneManager.Dialogs.script.many(DEATH_MACHINE_DIALOG);
                return ActivationResult.Dialog;
            }
        }
        else if (!state.fired)
        {
            SceneManager.vikingControl.LockControlsBy(this);

            // The two callbacks fire the trebuchet and unlock controls, and ShowActivity decides
            // when each one runs.
            StartCoroutine(ShowActivity(() =>
            {
                Fire();
            }, null, ItemName.STONE, null, () =>
            {
                SceneManager.vikingControl.UnlockControls(this);
            }));

            return ActivationResult.Successful;
        }
        else if (!state.isHintDialogShowed)
        {
            SceneManager.Dialogs.script.many(AIM_TARGET_DIALOG);
            // This is set after the dialog starts, so the hint appears at most once and later
            // activations return Failed.
            state.isHintDialogShowed = true;
            return ActivationResult.Dialog;
        }

        return ActivationResult.Failed;
    }

    /// <summary>
    /// Must mirror ActivateInternal branch by branch, e.g. unloaded with a stone predicts ItemUse,
    /// and fired and hinted predicts Failed.
    /// </summary>
    public override ActivationResult Predict()
    {
        if (!state.loaded)
        {
            if (SceneManager.inventory.Contains(ItemName.STONE))
            {
                return ActivationResult.ItemUse;
            }
            else
            {
                return ActivationResult.Dialog;
            }
        }
        else if (!state.fired)
        {
            return ActivationResult.Successful;
        }
        else if (!state.isHintDialogShowed)
        {
            return ActivationResult.Dialog;
        }

        return ActivationResult.Failed;
    }

    protected virtual void GetLoaded()
    {
        LevelManager.SetFact(Fact.CatapultLoaded, true);

        animator.SetTrigger(LOAD_ANIMATOR_TRIGGER);
    }

    private void Fire()
    {
        LevelManager.SetFact(Fact.CatapultFired, true);

        animator.SetTrigger(FIRE_ANIMATOR_TRIGGER);
        audioSource.PlayOneShot(fireSound);

        // fired is set only here, so until Fire runs, further activations take the firing branch
        // again.
        state.fired = true;
    }

    public void HitEnemy()
    {
        // Uses the army found in Start, so it relies on Start having already run.
        targetArmy.Fired();
    }
}
