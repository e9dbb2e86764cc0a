/*
 * Moves a companion that floats after followTarget, which defaults to the viking. Each frame the
 * target point is built as follows: the target position plus an offset, clamped into the main
 * camera's visible area shrunk by an inset, then pushed away from nearby visible
 * ActivatableActions. Update moves toward that point with velocity proportional to the remaining
 * distance and jumps when the distance is huge. When the viking becomes a ghost, following toward
 * it stops and the companion turns to watch the ghost. Quest hint events drive animator triggers,
 * and save/load restores the following flag and whether the object is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(RagnarFacing))]
public class Ragnar : DieWithGloryScript
{
    [System.Serializable]
    private class RagnarState : ScriptState
    {
        public bool following;
        public bool active;
    }

	public GameObject bodyRoot;
    public ParticleSystem trail;

    /// <summary>
    /// Gain from displacement to velocity, per second. Its starting value is kept in Awake so
    /// ResetAcceleration can restore it after SetAcceleration.
    /// </summary>
    [SerializeField]
    private float acceleration;

    /// <summary>
    /// Sits one unit left of and two units above the target.
    /// </summary>
    private static readonly Vector2 DEFAULT_OFFSET = new Vector2(-1.0f, 2.0f);
    private Animator animator;

    public Vector2 offset;
    /// <summary>
    /// Inset applied to the visible area while the TalkingCharacter is talking; clampingDelta is
    /// used otherwise.
    /// </summary>
    public Rect dialogClampingDelta;
    public Rect clampingDelta;

    /// <summary>
    /// Offset from the target point at the end of the last following frame, reused when jumping so
    /// the relative lag is preserved.
    /// </summary>
    private Vector2 lastTargetDelta;

    private float initialAcceleration;

    private const string SPEED_ANIMATOR_FLOAT = "Speed";
    private const float CHANGE_DIRECTION_THRESHOLD = 0.5f;
    /// <summary>
    /// World-unit distance beyond which the companion jumps instead of flying.
    /// </summary>
    private const float TELEPORTATION_THRESHOLD = 200.0f;
    /// <summary>
    /// Serves both as the radius for detecting obstacles and as the push distance per axis.
    /// </summary>
    private const float OBSTACLE_REPULSION_DIST = 1.5f;

    private CameraFollow cameraFollow;
    private TalkingCharacter talkingCharacter;

    [SerializeField]
    private SpriteRenderer hintIcon;

    [SerializeField]
    private ActivatableAction ragnarAction;

    /// <summary>
    /// Every ActivatableAction found once in Start except this companion's own action.
    /// </summary>
    private List<ActivatableAction> obstacleActions;

    private const string SLEEP = "Sleep";
    private const string FALL = "Fall";
    private const string CRASH = "Crash";

    private const string ACTIVE_HINT = "ShowActiveHint";
    private const string IDLE_HINT = "ShowIdleHint";
    private const string DISABLE_HINT = "DisableHint";
    
	public bool following;
    private RagnarFacing facing;
    
	public GameObject followTarget;
	private GameObject initialFollowTarget;

    public override ScriptState SaveToState()
    {
        return new RagnarState {
            following = following,
            active = gameObject.activeSelf
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        RagnarState state = scriptState as RagnarState;
        // Stops a running ghost-watching routine so it does not keep rotating the object after
        // load.
        StopAllCoroutines();

        // The death reaction clears followTarget, so the target captured in Start is restored
        // here.
        followTarget = initialFollowTarget;
        following = state.following;
        gameObject.SetActive(state.active);
    }

    public override void Awake()
	{
        base.Awake();
	    animator = GetComponent<Animator>();
        initialAcceleration = acceleration;
        facing = GetComponent<RagnarFacing>();
        SceneManager.ragnar = this;

        // Following resumes when the animator leaves the state that carries RagnarCrash.
        animator.GetBehaviour<RagnarCrash>().onStateExit += WakeUp;
	}

    private void OnEnable()
    {
        // Hint handlers are attached only while enabled and are removed in OnDisable.
        QuestManager.onNewHintEnabled += ShowRagnarHintActive;
        QuestManager.onHintDisabled += ShowRagnarHintInactive;
        QuestManager.onHintBecomeIdle += ShowRagnarHintWaiting;
    }

    private void OnDisable()
    {
        QuestManager.onNewHintEnabled -= ShowRagnarHintActive;
        QuestManager.onHintDisabled -= ShowRagnarHintInactive;
        QuestManager.onHintBecomeIdle -= ShowRagnarHintWaiting;
    }

    public override void Start()
    {
        base.Start();
        SceneManager.vikingDeath.OnVikingGhost += VikingDeathReaction;
        obstacleActions = FindObjectsOfType<ActivatableAction>().Where(a => a != ragnarAction).ToList();
        cameraFollow = FindObjectOfType<CameraFollow>();
        talkingCharacter = GetComponent<TalkingCharacter>();
        // Following starts off in the Tar and Tavern levels and on everywhere else.
        following = Singleton<LevelManager>.Instance.levelModel.name != Level.Tar && Singleton<LevelManager>.Instance.levelModel.name != Level.Tavern;
		if (followTarget == null)
        {
            followTarget = SceneManager.viking;
        }
		// Kept so LoadFromState can restore the target after the death reaction clears it.
		initialFollowTarget = followTarget;
		transform.right = Vector3.right;
        offset = DEFAULT_OFFSET;
		if (following)
		{
            // When following from the start, the companion is placed on its target point at once,
            // keeping its own z.
            transform.position = TargetPosition().withZ(transform.position.z);
		}
	}

    private Vector2 FollowingObjectPosition()
    {
		return followTarget.transform.position;
	}

	private Vector2 Offset(Vector2 point)
	{
        return point + offset;
    }

    private Vector2 Repulsed(Vector2 point)
    {
        Vector2 delta = CalcRepulsionVector(point);

        return point + delta * OBSTACLE_REPULSION_DIST;
    }

    private Rect ClampingDelta()
    {
        return talkingCharacter.Talking ? dialogClampingDelta : clampingDelta;
    }

    private Rect ClampingRectangle()
    {
        Vector2 visibleArea = cameraFollow.CalculateVisibleAreaSize().xy();
        // Builds a rectangle centred on the main camera with the size of the visible area, then
        // shrinks it by the current inset.
        return new Rect(Camera.main.transform.position.xy() - visibleArea / 2.0f, visibleArea).Reduced(ClampingDelta());
    }

    private Vector2 Limited(Vector2 point)
    {
        return ClampingRectangle().Clamp(point);
    }

    private Vector2 TargetPosition()
    {
        // The order is offset, then clamp, then repulsion, so the push of up to 1.5 units per axis
        // can carry the point outside the clamped area.
        return Repulsed(Limited(Offset(FollowingObjectPosition())));
    }
	
	private void Update()
	{
		if (following) 
		{
			Vector3 delta = Vector3.zero;
            Vector2 targetPosition = Vector2.zero;

			if (followTarget != null)
			{
                targetPosition = TargetPosition();

                Vector2 displacement = targetPosition - transform.position.xy();

                // After a jump the new displacement equals minus lastTargetDelta. For example, if
                // the target moves 250 units away, the companion lands at the same relative spot
                // it held last frame.
                if (displacement.magnitude > TELEPORTATION_THRESHOLD)
                {
                    transform.position = new Vector3(targetPosition.x + lastTargetDelta.x,
                                                     targetPosition.y + lastTargetDelta.y,
                                                     transform.position.z);
                    displacement = targetPosition - transform.position.xy();
                }

                // Proportional approach: with acceleration 2 and a displacement of (3, 0),
                // velocity is (6, 0), which is 0.1 units per frame at 60 fps. The Speed parameter
                // receives 6.
                delta = acceleration * displacement;
                animator.SetFloat(SPEED_ANIMATOR_FLOAT, delta.magnitude);

                // Displacements of 0.5 units or less leave the facing unchanged.
                if (displacement.magnitude > CHANGE_DIRECTION_THRESHOLD)
                {
                    facing.FlipToDirection(displacement);
                }
			}

            // With no target, delta stays zero and the companion holds still.
            transform.position = transform.position + delta * Time.deltaTime;
            if (followTarget != null)
            {
                lastTargetDelta = transform.position.xy() - targetPosition;
            }
		}
	}
    
    /// <summary>
    /// Sums, over each visible obstacle within 1.5 units, the vector from the obstacle to the
    /// point. If the obstacle is higher, the point is first raised to the obstacle's height, and it
    /// stays raised for later obstacles. The result keeps only the sign of each axis. For example,
    /// an obstacle at (0, 1) and a point at (0.5, 0) raise the point to (0.5, 1), giving (0.5, 0),
    /// which becomes (1, 0, 0).
    /// </summary>
    private Vector3 CalcRepulsionVector(Vector3 worldPos)
    {
        Vector3 dir = Vector3.zero;
        int count = 0;
        for (int i = 0; i < obstacleActions.Count; i++)
        {
            if (obstacleActions[i].IsVisible && Vector2.Distance(worldPos, obstacleActions[i].transform.position) <= OBSTACLE_REPULSION_DIST)
            {
                count++;

                float heightDifference = obstacleActions[i].transform.position.y - worldPos.y;
                if (heightDifference > 0)
                {
                    worldPos = new Vector3(worldPos.x, worldPos.y + heightDifference, worldPos.z);
                }

                Vector3 direction = worldPos - obstacleActions[i].transform.position;
                dir += direction;
            }
        }

        dir = new Vector3(dir.x > 0 ? 1 : (dir.x < 0 ? -1 : 0),
            dir.y > 0 ? 1 : (dir.y < 0 ? -1 : 0), 0);

        return dir;
    }

	private void VikingDeathReaction(VikingGhost ghost)
	{
        // The death reaction runs only while following.
        if (!following)
        {
            return;
        }

		// Clearing the target stops all movement in Update.
		followTarget = null;
        facing.FlipToDirection(Extensions.DifferenceXY(ghost.transform.position, transform.position));
		StartCoroutine(VikingDeathRoutine(ghost.gameObject));
	}

	private IEnumerator VikingDeathRoutine(GameObject ghost)
	{
        float blend = 0.0f;
		// The loop ends once the ghost object is destroyed.
		while (ghost != null)
		{
			Vector3 direction = Extensions.DifferenceXY(transform.position, ghost.transform.position);
			// Turns the object from facing right toward the ghost over 4 seconds, since blend / 4
			// reaches 1 at 4 s and Lerp clamps after that. Multiplying by the x scale accounts for
			// the mirrored sprite.
			transform.right = Vector3.Lerp(Vector3.right, direction * transform.localScale.x, blend / 4.0f);
            blend += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	private void SetTrailVelocity(Vector3 velocity)
	{
		// Copies out the live particles, sets all of them to the same velocity, and writes them
		// back.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[trail.particleCount];
		trail.GetParticles(particles);
		for(int i = 0; i < particles.Length; i++)
		{
			particles[i].velocity = velocity;
		}
		trail.SetParticles(particles, particles.Length);
	}

    public void SetAcceleration(float a)
    {
        acceleration = a;
    }

    public void ResetAcceleration()
    {
        acceleration = initialAcceleration;
    }

    public void Sleep()
    {
        animator.SetTrigger(SLEEP);
    }

    public void Fall()
    {
        animator.SetTrigger(FALL);
    }

    public void Crash()
    {
        animator.SetTrigger(CRASH);
    }

    public void HelpSpeedFxOn()
    {
        animator.SetTrigger("Help_Start_SpeedFx");
    }

    public void StartHelp()
    {
        animator.SetTrigger("Help");
    }

    private void WakeUp()
    {
        // Following is resumed through the scene's registered instance.
        SceneManager.ragnar.following = true;

        // The axe quest is added only if the axe is not already in the inventory.
        if (!SceneManager.inventory.Contains(ItemName.AXE))
        {
            QuestManager.AddQuest(QuestName.FindAxe);
        }
    }

    public void RestoreDefaultOffset()
    {
        offset = DEFAULT_OFFSET; 
    }

    private void ShowRagnarHintActive()
    {
        // Each hint handler resets the other two triggers so only the latest hint request stays
        // pending.
        animator.ResetTrigger(DISABLE_HINT);
        animator.ResetTrigger(IDLE_HINT);
        animator.SetTrigger(ACTIVE_HINT);
    }

    private void ShowRagnarHintWaiting()
    {
        animator.ResetTrigger(ACTIVE_HINT);
        animator.ResetTrigger(DISABLE_HINT);
        animator.SetTrigger(IDLE_HINT);
    }

    private void ShowRagnarHintInactive()
    {
        animator.ResetTrigger(ACTIVE_HINT);
        animator.ResetTrigger(IDLE_HINT);
        animator.SetTrigger(DISABLE_HINT);
    }
}
