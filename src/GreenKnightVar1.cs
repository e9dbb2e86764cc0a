/*
 * Runs the first knight variant through its scene. He idles at a start spot, walks to light a
 * torch and back, blocks the viking in dialog, flees bees, rides and crashes off a horse, and
 * finally becomes open to challenge. Movement is split between globalAnimator on the parent, which
 * moves him along paths at speed 1 or holds at 0, and localAnimator for body poses. Update applies
 * the moving, walking and dealingWithViking flags to both every frame. Animation events call the
 * public methods in sequence.
 */
using System;
using RSG;
using UnityEngine;

public class GreenKnightVar1 : GreenKnight
{
    [Serializable]
    public class GreenKnightStateVar1: ScriptState 
    {
        /// <summary>
        /// Carries the base GreenKnightState through save and load, because only this one object is
        /// returned from SaveToState.
        /// </summary>
        public GreenKnight.GreenKnightState parentState;
        public bool readyToBattle;
        public bool movedToHorse;
        public bool onHorse;
        public bool beesSeen;
        public bool dealingWithViking;
        public bool moving;
        public bool walking;
        /// <summary>
        /// Infinity means no torch walk is pending; Update clamps the value down to
        /// timeBeforeGoIgnite when a countdown should run.
        /// </summary>
        public float remainingTimeBeforeGoIgnite = Mathf.Infinity;
        public DieWithGloryScript.CoroutinesState coroutinesState = new DieWithGloryScript.CoroutinesState();
    }

    public float timeBeforeGoIgnite = 3f;

    /// <summary>
    /// The original parent, recorded in Start; the knight is reparented back to it whenever he is
    /// not on the horse.
    /// </summary>
    private Transform folder;

    private ChameleonHorse horse;
    private RedKnightLevel3 redKnight;
    private MushroomPrincess princess;
    private Torch torch;
    private Collider2D collider;
    public CameraOffer horseCameraOffer;

    public GreenKnightStateVar1 stateVar1 = new GreenKnightStateVar1();

    protected override void LoadFromState(ScriptState scriptState)
    {
        stateVar1 = scriptState as GreenKnightStateVar1;
        // The base state is taken from the wrapped copy, so attacking and onStart survive loading.
        state = stateVar1.parentState;

        // Reparenting follows the saved onHorse flag, so after loading the knight moves with the
        // horse body again.
        if (stateVar1.onHorse)
        {
            transform.SetParent(horse.body.transform);
        }
        else
        {
            transform.SetParent(folder);
        }

        // Reads back the value registered by the Persist call in Start under the same key,
        // defaulting to true.
        this.globalAnimator.enabled = this.Restore("global animator enabled", true);
    }
    
    public override ScriptState SaveToState()
    {
        stateVar1.parentState = state;
        return stateVar1;
    }

    public override void Awake()
    {
        base.Awake();

        localAnimator = GetComponent<Animator>();
        // The parent's animator moves the whole knight along his routes, while localAnimator only
        // poses the body.
        globalAnimator = transform.parent.GetComponent<Animator>();
        horse = FindObjectOfType<ChameleonHorse>();
        redKnight = FindObjectOfType<RedKnightLevel3>();
        princess = FindObjectOfType<MushroomPrincess>();
        collider = GetComponent<Collider2D>();
    }

    public override void Start()
    {
        base.Start();

        // Held still until CheckIfWalking sets the speed from the moving flag.
        globalAnimator.speed = 0f;

        // It's in Start() since at the time of Awake() transform may already
        // have a parent, which will be overwrote by method SetParent.
        folder = transform.parent;

        torch = FindObjectOfType<Torch>();
        globalAnimator.enabled = this.Persist("global animator enabled", () => globalAnimator.enabled, true);
    }

    public void Crashing() 
    {
    }

    void Update()
    {
        if (!TimeManager.partialPause.On)
        {
            // Example: idle at start, not attacking and torch out, a remaining time of Infinity
            // becomes 3 with the default timeBeforeGoIgnite. Min keeps a running countdown from
            // being reset every frame. After 3 seconds of unpaused time it drops below 0 and
            // IgniteTorch runs.
            if (!state.attacking && state.onStart && !torch.Burning)
            {
                stateVar1.remainingTimeBeforeGoIgnite = Mathf.Min(stateVar1.remainingTimeBeforeGoIgnite, timeBeforeGoIgnite);
            }

            // Infinity minus deltaTime stays Infinity, so nothing fires while no countdown is set.
            stateVar1.remainingTimeBeforeGoIgnite -= Time.deltaTime;
            if (stateVar1.remainingTimeBeforeGoIgnite < 0)
            {
                IgniteTorch();
                stateVar1.remainingTimeBeforeGoIgnite = Mathf.Infinity;
            }
        }

        // Runs even during partial pause, so animator speeds keep following the flags.
        CheckIfWalking();
    }

    private void CheckIfWalking() 
    {
        // While the viking is being dealt with, path movement and the walk pose are both frozen.
        // The moving and walking flags are left as they are, so motion resumes when this ends.
        if (stateVar1.dealingWithViking) 
        {
            globalAnimator.speed = 0;
            localAnimator.SetBool("Walk", false);
        }

        else 
        {
            globalAnimator.speed = stateVar1.moving ? 1 : 0;
            localAnimator.SetBool("Walk", stateVar1.walking);
        }
    }

    private void IgniteTorch()
    {
        globalAnimator.SetBool("WalkToTorch", true);
        stateVar1.moving = true;
        stateVar1.walking = true;

        // With onStart false, Update starts no new countdown until ApproachedToIdlePosition sets
        // it again.
        state.onStart = false;

        LevelManager.SetFact(Fact.KnightNotOnStart);
    }

    /// <summary>
    /// Stops path movement at the torch and starts the lighting pose; Ignited later begins the walk
    /// back.
    /// </summary>
    public void ApproachedToTorch()
    {
        stateVar1.walking = false;

        globalAnimator.SetBool("WalkToTorch", false);
        stateVar1.moving = false;

        localAnimator.SetTrigger("LightOnTorch");
    }

    public void Ignited()
    {
        stateVar1.walking = true;

        globalAnimator.SetBool("WalkFromTorch", true);
        stateVar1.moving = true;
    }

    public void Ignite()
    {
        torch.Ignite();
    }

    public void ApproachedToIdlePosition()
    {
        stateVar1.walking = false;

        globalAnimator.SetBool("WalkFromTorch", false);
        stateVar1.moving = false;

        // Back at idle, so Update can start the next countdown if the torch is not burning.
        state.onStart = true;

        LevelManager.SetFact(Fact.KnightNotOnStart, false);
    }

    public override void SeeViking()
    {
        // Ignored during a conversation or partial pause. TalkWithGreenKnight is still set after
        // bees have been seen, but the blocking dialog is skipped then.
        if (stateVar1.dealingWithViking || TimeManager.partialPause.On)
        {
            return;
        }

        LevelManager.SetFact(Fact.TalkWithGreenKnight);

        if (stateVar1.beesSeen)
        {
            return;
        }

        stateVar1.dealingWithViking = true;

        // Declared before assignment so the result callback can chain on the same promise. Then
        // defers the walk away until the dialog has finished.
        IPromise dialogFinished = null;
        dialogFinished = SceneManager.Dialogs.script.many(
            "greenKnightBlockLife",
            delegate(string result) 
            {
                if (result == "leave") 
                {
                    dialogFinished.Then(delegate
                    {
                        Debug.Log("Dialog finished: leave");
                        SceneManager.viking.GetComponent<AIController>().AutoMoveTo(GameObject.Find("VikingAutoTargetPinkHouse"), delegate
                        {
                            // If bees came during the dialog, BeesCame left the run to start here.
                            stateVar1.dealingWithViking = false;
                            if (stateVar1.beesSeen)
                            {
                                StartRunFromBees();
                            }
                        });
                    }).Done();
                }

                else if (result == "attack")
                {
                    SceneManager.vikingControl.LockControlsBy(this);

                    Attack(delegate
                    {
                        SceneManager.vikingDeath.Die(StoryEventName.KilledByGreenKnight);
                    });

                    // Movement and object activation are turned off on the viking until the attack
                    // callback kills him.
                    SceneManager.viking.GetComponent<Move>().enabled = false;
                    SceneManager.viking.GetComponent<ActivateObject>().enabled = false;
                }
            }
        );
    }

    public override bool ReadyToChallenge()
    {
        // Requires both the crash, which sets readyToBattle, and any weapon in the inventory.
        return stateVar1.readyToBattle && SceneManager.inventory.Contains(item => item.isWeapon);
    }

    public void MoveToHorse()
    {
        // Guard so the move to the horse happens once, even if the event fires again.
        if (stateVar1.movedToHorse)
        {
            return;
        }

        stateVar1.movedToHorse = true;
        transform.SetParent(horse.body.transform);
        stateVar1.onHorse = true;

        LevelManager.SetFact(Fact.GreenKnightOnHorse);
    }

    public void HorseRear() 
    {
        horse.Rear();
    }

    /// <summary>
    /// The poses change first; half a second later the path animation starts, the flight facts are
    /// set and the collider is turned off.
    /// </summary>
    void StartRunFromBees()
    {
        localAnimator.SetBool("SeeBees", true);
        localAnimator.SetBool("Run", true);

        TimeManager.Wait(0.5f).Then(delegate
        {
            globalAnimator.SetBool("Bees", true);
            stateVar1.moving = true;
            state.onStart = false;

            LevelManager.SetFact(Fact.KnightHasRun);
            LevelManager.SetFact(Fact.KnightNotOnStart);
            collider.enabled = false;
        }).Done();
    }

    public void BeesCame()
    {
        // Bees are recorded even mid-dialog; the run is then started from the end of the "leave"
        // branch instead.
        stateVar1.beesSeen = true;

        if (stateVar1.dealingWithViking)
        {
            return;
        }

        StartRunFromBees();
    }

    public void BeesInAss()
    {
        localAnimator.SetBool("BeesInAss", true);
    }

    public void OnThirdFloor()
    {
        localAnimator.SetBool("JumpToDoor", true);
    }

    public void JumpingToDoorStarted()
    {
        // Turning off the path animator stops it from moving the knight during the jump.
        globalAnimator.enabled = false;
    }

    public void StuckAnimationEvent()
    {
        FrightenKnightAndPrincess();
        GetComponent<GreenKnightVar1Sound>().Stuck();
    }

    public void FrightenKnightAndPrincess()
    {
        redKnight.Frighten();
        princess.Frighten();
    }

    /// <summary>
    /// Reparents to folder, restarts the path animator on the crash clip, and marks him ready,
    /// which together with a weapon makes ReadyToChallenge true.
    /// </summary>
    public void Crash()
    {
        localAnimator.SetBool("Crashed", true);
        transform.SetParent(folder);
        stateVar1.onHorse = false;

        globalAnimator.enabled = true;
        globalAnimator.Play("gkt_crash");
        stateVar1.moving = true;

        LevelManager.SetFact(Fact.KnightReadyToFight);
        stateVar1.readyToBattle = true;
    }

    public void StartFallToHorse()
    {
        // The horse camera offer is active for two seconds, then switched off.
        horseCameraOffer.valueSetter.Active = true;
        TimeManager.Wait(2f).Then(delegate
        {
            horseCameraOffer.valueSetter.Active = false;
        }).Done();
    }
}
