/*
 * Flies a character toward a target stay point in FixedUpdate, and Update passes the resulting
 * velocity to facing and the animator. Each fixed step picks the point on an easing curve toward
 * the target whose distance from the current position stays within a distance-dependent speed,
 * found by binary search over the curve's time. Movement happens only while the animator's Fly
 * state reports flying. Otherwise the Grounded flag is cleared so the animation can take off. On
 * arrival, onTargetReached fires, and for landing targets Grounded is set.
 */
using System;
using UnityEngine;

/// <summary>
/// Fly to target.
/// </summary>
public class HildaFly : MonoBehaviour
{
	public HildaStayPoint target;

    public Transform topLine;
    public Transform bottomLine;

    public Vector3 velocity;

    public float smooth = 1.0f;
    public float verticalSmooth = 0.1f;
	public float distanceForLanding = 10.0f;

	public float maxSpeed = 12.0f;
	public float minSpeed = 6.0f;
    public float distanceForMaxSpeed = 10.0f;

	/// <summary>
	/// Arrival tolerance, compared against the x/y distance only.
	/// </summary>
	float distanceToStop = 0.01f;

    public Action onTargetReached;

	public bool flying = true;

    RagnarFacing facing;
    Animator animator;

	/// <summary>
	/// Only the horizontal gap counts here; height is handled separately.
	/// </summary>
	float DistanceByX()
    {
        return Mathf.Abs(target.transform.position.x - transform.position.x);
    }

    void Awake()
    {
        facing = GetComponent<RagnarFacing>();
        animator = GetComponentInChildren<Animator>();
    }

    void Start()
    {
        // The Fly state's enter and exit events drive the flying flag, so movement follows the
        // animation state.
        var flyBehavior = animator.GetBehaviour<Fly>();
        flyBehavior.onStateEnter += OnStartFlying;
        flyBehavior.onStateExit += OnStopFlying;
    }

    void OnStartFlying()
    {
        flying = true;
    }

    void OnStopFlying()
    {
        flying = false;
    }

    Vector3 lerpedPosition(float lerpTime)
    {
        //если время кадра большое, то результат может быть за пределами (0..1), а это нехорошо
        var t = 1f - 1f / Mathf.Pow(2, lerpTime / smooth);
        
        // t and v both rise from 0 toward 1 as lerpTime grows, halving what remains every smooth
        // (or verticalSmooth) units: lerpTime 0.2 with smooth 0.1 gives t = 0.75.
        var v = 1f - 1f / Mathf.Pow(2, lerpTime / verticalSmooth);

        var ds = topLine.position.y - bottomLine.position.y;
        var ddx = DistanceByX() / distanceForLanding;

        var desiredY = target.transform.position.y;

        if (target.hildaLandOnArrive)
        {
            var dds = Mathf.Pow(ddx, 0.5f);
            if (dds > 1.0f)
                dds = 1.0f;

            // For landing targets, the height sinks toward bottomLine as the x gap shrinks. With
            // distanceForLanding 10 and a gap of 2.5, ddx is 0.25 and dds is 0.5, so the height is
            // halfway between the lines. At a gap of 10 or more it is the topLine height.
            var verticalDeltaOfDistance = dds * ds;
            desiredY = bottomLine.position.y + verticalDeltaOfDistance;
        }
        var res = transform.position.change(x: Mathf.Lerp(transform.position.x, target.transform.position.x, t),
            y: Mathf.Lerp(transform.position.y, desiredY, v));

        return res;
    }
	
    float lerpTime(float deltaTime)
    {
		// Mathf.Lerp clamps, so speed grows with the x gap up to distanceForMaxSpeed and then
		// stays at maxSpeed. With the defaults, a gap of 5 gives 9.
		var speed = Mathf.Lerp(minSpeed, maxSpeed, DistanceByX() / distanceForMaxSpeed);
		// The predicate checks whether easing by t moves less than speed * deltaTime. The move
		// grows with t, which lets the search over 0..1e9 find the largest step that keeps within
		// that distance.
		return Algorithms.BinarySearch(0, 1e9f, t => 
            (transform.position - lerpedPosition(t)).magnitude < speed * deltaTime);
    }

	Vector3 nextPosition(float deltaTime)
    {
		return lerpedPosition(lerpTime(deltaTime));
    }

	void ChangePosition()
    {
		var desiredY = target.hildaLandOnArrive ? bottomLine.position.y : target.transform.position.y;

		// Arrival is tested in x and y only. For landing targets it uses bottomLine's height
		// rather than the point's own y.
		var canFly = (transform.position - target.transform.position).change(y: transform.position.y - desiredY, z: 0f).magnitude > distanceToStop;
        
        if (canFly)
        {
            if (flying)
            {
                transform.position = nextPosition(Time.fixedDeltaTime);
            }
            else
            {
                // Not in the Fly state yet, so clearing Grounded lets the animator take off, and
                // the position waits until flying turns true.
                animator.SetBool("Grounded", false);
            }
        }
        else
        {
            if (onTargetReached != null)
            {
                // The callback is cleared before it fires, so it runs once for each target.
                var callback = onTargetReached;
                onTargetReached = null;
                callback();
            }

            // Landing is requested only while the Fly state is active and the target asks for it.
            if (flying && target.hildaLandOnArrive)
            {
                animator.SetBool("Grounded", true);
            }
        }
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            var oldPosition = transform.position;
            ChangePosition();
            // velocity is the displacement of one fixed step, not a per-second rate.
            velocity = transform.position - oldPosition;
        }
    }

    void Update()
    {
        // Update reuses the velocity of the last fixed step, however many frames pass between
        // fixed steps.
        facing.FlipToDirection(velocity);

        // Both parameters are the step displacement divided by 6; for example, a 0.12 step gives
        // 0.02.
        animator.SetFloat("Speed", Mathf.Abs(velocity.x) / 6.0f);
        animator.SetFloat("VSpeed", velocity.y / 6.0f);
    }
}
