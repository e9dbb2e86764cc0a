/*
 * Runs the chase chicken. Before activation it falls off the Giant once the Giant's walk starts,
 * and it turns kinematic on its first Ground contact. Activation saddles the viking, runs the
 * bottom path with extra acceleration on ragnar, and ChangeActivePath flips paths through the base
 * setter. A ChaseStone trigger kills the chicken and the viking. A ChaseHole entered outside the
 * jump animation drops the chicken and raises OnFall. chickenState is what SaveToState returns.
 */
using System;
using UnityEngine;

public class ChickenController : ChaseMount
{
    [Serializable]
    protected class ChickenState : ScriptState
    {
        /// <summary>
        /// Set on the first Ground collision; LoadFromState restores it into isKinematic.
        /// </summary>
        public bool landed;
        /// <summary>
        /// Tracked by the jump state behaviour's enter and exit callbacks; holes are ignored while
        /// it is true.
        /// </summary>
        public bool jumping;
        /// <summary>
        /// Set by Kill and FallDown; while set, Predict fails, Ready is false and activation fails.
        /// </summary>
        public bool disabled;
    }

    public Animator animator;
    [SerializeField]
    private ParticleSystem explosion;
    [SerializeField]
    private ParticleSystem trail;
    public GameObject body;

    const string IDLE_ANIMATOR_TRIGGER = "Idle";
    const string RUN_ANIMATOR_TRIGGER = "Run";
    const string JUMP_ANIMATOR_TRIGGER = "Jump";

    [SerializeField]
    protected ChickenState chickenState = new ChickenState();

    public event Action OnFall = delegate { };

    public override ScriptState SaveToState()
    {
        // The base call's return value is not used; only chickenState is returned as the saved
        // state.
        base.SaveToState();
        return chickenState;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        chickenState = scriptState as ChickenState;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        body.SetActive(true);
        if (mountState.running)
        {
            SaddlePlayer();
        }
        else
        {
            UnseddlePlayer();
        }
        // A chicken that had already landed stays kinematic; otherwise physics moves it again.
        GetComponent<Rigidbody2D>().isKinematic = chickenState.landed;
        GetComponent<Collider2D>().enabled = true;
    }

    public override void Awake()
    {
        base.Awake();
        animator.GetBehaviour<MountJumpState>().onStateEnter += () => chickenState.jumping = true;
        animator.GetBehaviour<MountJumpState>().onStateExit += () => chickenState.jumping = false;
        FindObjectOfType<Giant>().onLevelBeginningWalkStarted += FallFromGiant;
    }

    protected override ActivationResult ActivateInternal()
    {
        if (chickenState.disabled) { return ActivationResult.Failed; }

        SaddlePlayer();
        // The previous path is null at this point, so the setter only stores bottomPath and starts
        // no transition.
        CurrentPath = chaseController.bottomPath;
        // ignoreCollisions true also disables the upper path's obstacle colliders for the chicken
        // while it runs below.
        SwitchPhysicsForPath(chaseController.upperPath, true);

        // FinishChase undoes ragnar's acceleration only when this first route ends normally;
        // routes started by ChangePath carry no callback.
        runRoutine = RunRoutine(PrepareMountPath(CurrentPath), FinishChase, runSpeed);
        SceneManager.ragnar.SetAcceleration(4f);
        StartCoroutine(runRoutine);
        Run();

        return ActivationResult.Successful;
    }

    public override ActivationResult Predict()
    {
        if (chickenState.disabled || mountState.running || mountState.switchingPath)
        {
            return ActivationResult.Failed;
        }
        else
        {
            return ActivationResult.Successful;
        }
    }

    public void ChangeActivePath()
    {
        // Any value other than upperPath, including null, switches to upperPath.
        if (CurrentPath == chaseController.upperPath)
        {
            CurrentPath = chaseController.bottomPath;
        }
        else
        {
            CurrentPath = chaseController.upperPath;
        }
    }

    public override bool Ready()
    {
        return !mountState.running && !mountState.switchingPath && !chickenState.disabled;
    }

    private void SaddlePlayer()
    {
        SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(true);
        SceneManager.viking.GetComponent<MountAbility>().On(this);

        FindObjectOfType<CameraFollow>().viewportOffset = new Vector2(0.2f, 0);
    }

    [ContextMenu("Unseddle")]
    void UnseddlePlayer()
    {
        if (rider != null)
        {
            rider.Off();
        }
    }

    public void Run()
    {
        animator.SetTrigger(RUN_ANIMATOR_TRIGGER);
        trail.Play();
    }

    public void Jump()
    {
        animator.SetTrigger(JUMP_ANIMATOR_TRIGGER);
    }

    public void Kill()
    {
        StopAllCoroutines();
        // StopAllCoroutines skips the transition callback that would normally clear this flag, so
        // it is reset here.
        mountState.switchingPath = false;
        UnseddlePlayer();
        explosion.Play();
        body.SetActive(false);
        chickenState.disabled = true;
        SceneManager.vikingDeath.Die(StoryEventName.OutOfBounds);
    }

    public void FallDown()
    {
        StopAllCoroutines();
        mountState.switchingPath = false;
        // The chicken turns dynamic with its collider off, so it drops through the ground after
        // leaving the hole.
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Collider2D>().enabled = false;
        UnseddlePlayer();
        chickenState.disabled = true;
        OnFall();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        ChaseStone st = coll.gameObject.GetComponent<ChaseStone>();
        ChaseHole hol = coll.gameObject.GetComponent<ChaseHole>();

        // The stone is checked first, so a stone kills even during a jump.
        if (st != null)
        {
            Kill();
        }
        else if (hol != null && !chickenState.jumping)
        {
            hol.MakeActions();
            FallDown();
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only the first Ground contact counts: it plays the effect and freezes the chicken
        // kinematic.
        if (coll.gameObject.layer == LayerMask.NameToLayer("Ground") && !chickenState.landed)
        {
            chickenState.landed = true;
            explosion.Play();
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    public void FallFromGiant()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
    }

    private void FinishChase()
    {
        SceneManager.ragnar.ResetAcceleration();
    }
}
