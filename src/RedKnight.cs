/*
 * Controls a knight NPC whose level-specific behaviour component is added in Awake and then
 * initialized. It provides coroutines that drive the Rigidbody2D horizontally toward a point or an
 * object, mirrors the body to face a direction, and runs attacks whose callback fires from an
 * animation event. Death is reported to LevelManager, the animator and OnDied listeners. Dead and
 * swordTaken are saved, and loading also hides the sword if it was taken.
 */
using UnityEngine;
using System.Collections;
using System;

public class RedKnight : DieWithGloryScript
{
    [System.Serializable]
    private class RedKnightState : ScriptState
    {
        public bool dead;
        public bool swordTaken;
    }

    private Animator animator;

    private const string DANGLE_ANIMATOR_TRIGGER = "Dangle";
    private const string DEAD_ANIMATOR_BOOL = "Dead";
    private const string DIE_ANIMATOR_TRIGGER = "Die";
    private const string ATTACK_ANIMATOR_TRIGGER = "Attack";
    private const string SPEED_ANIMATOR_FLOAT = "Speed";
    private const string GROUNDED_ANIMATOR_BOOL = "Grounded";

    [HideInInspector]
    public LayerMask isTarget;
    public bool dead;
    public bool swordTaken;
    public string deathReason;
    public GameObject bodyRoot;
    public GameObject swordRoot;
    public CollideCheckTrigger groundCheckDown;
    public NPCLevelBehaviour redKnightLevelBehaviour;

    public Action<GameObject> OnSwordDropped;
    public Action<string> OnDied;

    /// <summary>
    /// One-shot callback stored by Attack and invoked, then cleared, by the attack animation event.
    /// </summary>
    public Action onAttackPerformed;

    /// <summary>
    /// Cleared by SetMovable(false); Move does nothing while it is false.
    /// </summary>
    private bool isMovable = true;

    public override ScriptState SaveToState()
    {
        return new RedKnightState {
            dead = dead,
            swordTaken = swordTaken
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        RedKnightState state = scriptState as RedKnightState;
        
        dead = state.dead;
        swordTaken = state.swordTaken;
        // Restores the sword's visibility from the saved flag.
        swordRoot.SetActive(!swordTaken);
    }
		
    public override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();

        // Tar and Lava each get their own behaviour component. In other levels the field keeps
        // whatever was assigned before Awake, and InitializeBehaviour is then called on that.
        Level currentLevel = Singleton<LevelManager>.Instance.levelModel.name;
        if (currentLevel == Level.Tar)
        {
            redKnightLevelBehaviour = gameObject.AddComponent<RedKnightBehaviourLevel1>();
        }
        else if (currentLevel == Level.Lava)
        {
            redKnightLevelBehaviour = gameObject.AddComponent<RedKnightBehaviourLevel2>();
        }

        NameAnimationSelector animationSelector = animator.GetBehaviour<NameAnimationSelector>();
        // The death reason passed to OnDied reaches the animator's name-based animation selector.
        OnDied += animationSelector.SelectAnimation;

        redKnightLevelBehaviour.InitializeBehaviour();
    }

    public override void Start()
    {
        // Faces right before the base Start runs.
        FlipToDirection(Vector3.right);

        base.Start();
    }

    private void FixedUpdate()
    {
        // The animator receives horizontal speed only, as a non-negative value.
        animator.SetFloat(SPEED_ANIMATOR_FLOAT, Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x));
        animator.SetBool(GROUNDED_ANIMATOR_BOOL, groundCheckDown.collided);
    }

    public void SetCollidersActive(bool active)
    {
        Collider2D[] cols = GetComponents<Collider2D>();

        if (cols != null)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i].enabled = active;
            }
        }
    }

    private Vector2 FindDirectionToPosition(Vector3 target)
    {
        Vector3 direction = (target - transform.position).normalized;
        return direction;
    }

    private bool FindTargetInRange(GameObject target)
    {
        Vector3 direction = FindDirectionToPosition(target.transform.position);

        // The ray is 1 unit long and hits only the target's layer, so this is true only when the
        // first hit within 1 unit is the target itself.
        RaycastHit2D raycast = Physics2D.Raycast(transform.position, direction, 1.0f, 1 << target.layer);
        Debug.DrawLine(transform.position, raycast.point, Color.cyan);
        return raycast && raycast.collider.gameObject == target;
    }

    public IEnumerator MoveToPoint(Vector3 target, float distance, float speed, Action afterFinish)
    {
        // The direction is fixed at the start; MoveToObject instead recomputes it on every step.
        Vector3 direction = FindDirectionToPosition(target);
        while (Vector3.Distance(transform.position, target) > distance)
        {
            // During a partial pause, this checks once per second and does not steer.
            while (TimeManager.partialPause.On)
            {
                yield return new WaitForSeconds(1.0f);
            }

            // Only the x velocity is set, so gravity and other physics keep control of y.
            Move(direction, speed);
            yield return null;
        }

        // Horizontal motion is stopped before the completion callback runs.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if (afterFinish != null)
            afterFinish();
    }

    public IEnumerator MoveToObject(GameObject target, float distance, float speed, Action afterFinish)
    {
        while (Vector3.Distance(transform.position, target.transform.position) > distance)
        {
            while (TimeManager.partialPause.On)
            {
                yield return new WaitForSeconds(1.0f);
            }

            Vector3 direction = FindDirectionToPosition(target.transform.position);

            Move(direction, speed);

            yield return new WaitForEndOfFrame();
        }

        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if (afterFinish != null)
            afterFinish();
    }

    private void Move(Vector2 direction, float speed)
    {
        // While immobile or dead the loop keeps running, but the knight is not steered.
        if (isMovable && !dead)
        {
			GetComponent<Rigidbody2D>().velocity = new Vector2(direction.x * speed, GetComponent<Rigidbody2D>().velocity.y);
            FlipToDirection(direction);
        }
    }

    public void FlipToDirection(Vector3 direction)
    {
        // A negative x uses the default pose. Zero or positive x rotates the body 180° about y and
        // sets its z scale to -1.
        if (direction.x < 0)
        {
            bodyRoot.transform.localScale = Vector3.one;
            bodyRoot.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            bodyRoot.transform.localScale = new Vector3(1, 1, -1);
            bodyRoot.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
        }
    }

    public void LookToTarget(Vector3 targetPosition)
    {
        Vector2 direction = FindDirectionToPosition(targetPosition);
        FlipToDirection(direction);
    }

    public void Attack(Action onAttack)
    {
		// A dead knight ignores attack requests, and the previous callback is kept.
		if (dead)
			return;
		
        onAttackPerformed = onAttack;
        animator.SetTrigger(ATTACK_ANIMATOR_TRIGGER);
    }

    /// <summary>
    /// Called from the attack animation; clearing the callback makes it fire at most once per
    /// Attack.
    /// </summary>
    private void AttackAnimationEvent()
    {
        if (onAttackPerformed != null)
        {
            onAttackPerformed();
            onAttackPerformed = null;
        }
    }

    public void Die(string reason)
    {
        dead = true;
        deathReason = reason;

        LevelManager.SetFact(Fact.RedKnightDies, true, false, null);
        // The reason "Crow" selects the crow failure, and any other reason selects the rocks
        // failure.
        Singleton<LevelManager>.Instance.CheckDeclaredEvent(TriggerName.RedKnight, StoryEventName.RedKnightDies, reason == "Crow" ? Fail.RED_KNIGHT_DEAD_FROM_CROW : Fail.RED_KNIGHT_DEAD_FROM_ROCKS, true, null);

        // The Dead bool is set alongside the Die trigger so the animator can stay in its dead
        // state.
        animator.SetBool(DEAD_ANIMATOR_BOOL, true);
        animator.SetTrigger(DIE_ANIMATOR_TRIGGER);
        Debug.Log("Animator trigger set");

        if (OnDied != null)
        {
            OnDied(reason);
        }
    }

    public void Dangle()
    {
        animator.SetTrigger(DANGLE_ANIMATOR_TRIGGER);
        swordRoot.SetActive(false);
        // Dangling also hides the sword and freezes the body.
        SetMovable(false); 
    }

    public void SetMovable(bool movable)
    {
        Rigidbody2D rigidbody = GetComponent<Rigidbody2D>();
        // Making the body kinematic removes it from physics simulation, and its velocity is zeroed
        // when freezing.
        rigidbody.isKinematic = !movable;

        if (!movable)
            rigidbody.velocity = Vector2.zero;

        isMovable = movable;
    }
    public void GiveSword()
    {
        SceneManager.inventory.Pick(ItemName.RED_KNIGHT_SWORD);
        swordRoot.SetActive(false);

        // Recorded so a reload keeps the sword hidden.
        swordTaken = true;
    }

    private void KillKnight()
    {
        
    }
}
