/*
 * Carries one attached object between checkpoints. Update runs a state machine on platformState:
 * Parked pins the platform in place, ReadyToFly turns physics on, and Flying steers toward
 * targetPosition until the platform is within AUTO_FLY_DISTANCE. A coroutine then glides it
 * straight in, and FinishFlight marks it Arrived and releases the object. Low health crashes it
 * from any state. Position, target, speed, health, state and the carried object's LinkSaver name
 * are saved and restored.
 */
using Assets.Scripts.MySceneScripts.Ch4___tutorial_level___rescue;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloatingPlatform : DieWithGloryScript
{
    protected const string IDLE_ANIMATOR_STATE = "FlyDirection";
    protected const string CRASH_ANIMATOR_BOOL = "Crash";
    protected const string VELOCITY_ANIMATOR_FLOAT = "VerticalVelocity";
    /// <summary>
    /// Within this many units of the target, steering hands over to the straight glide.
    /// </summary>
    private const float AUTO_FLY_DISTANCE = 20f;

    public float floatForce = 500f;
    /// <summary>
    /// Update crashes the platform once this reaches zero or below.
    /// </summary>
    public float platformHealth = 3f;

    public PlatformState platformState;

    public GameObject startFloatCheckpoint;
    public GameObject endFloatCheckpoint;

    public float speed;

    protected Animator animator;
    protected Vector3 targetPosition;

    private GameObject floatedObject;
    private Transform floatingObjectPosition;
    private Vector3 stayPosition;

    /// <summary>
    /// Run by FinishFlight after the object is released.
    /// </summary>
    public Action afterFlightFinished;
    public event Action afterFixedFloatedObject;
    /// <summary>
    /// Setting an object parents it, zeroes its velocity, snaps it to the FloatingObjectPosition
    /// child and raises afterFixedFloatedObject. Setting null unparents the current object.
    /// </summary>
    public GameObject FloatedObject
    {
        get
        {
            return floatedObject;
        }

        set
        {
            if (value != null)
            {
                FixFloatedObject(value);
            }
            else
            {
                UnfixFloatedObject(floatedObject);
            }
            floatedObject = value;
        }
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        // Stops any running glide before the saved state is applied.
        StopAllCoroutines();
        var state = scriptState as FloatingPlatformState;
        targetPosition = state.targetPosition;
        stayPosition = state.stayPosition;
        speed = state.speed;
        platformState = state.platformState;
        platformHealth = state.health;

        // Kinematic in every state except Flying.
        GetComponent<Rigidbody2D>().isKinematic = platformState != PlatformState.Flying ||
            platformState == PlatformState.AutoFlyToEnd || platformState == PlatformState.FlyingToEnd ;
        if (state.floatedObject != null)
        {
            // The saved LinkSaver name is turned back into the object. Assigning the field rather
            // than the property snaps the object without raising afterFixedFloatedObject.
            floatedObject = state.floatedObject.gameObject();
            floatedObject.transform.SetParent(transform);
            
            if (floatedObject.GetComponent<Rigidbody2D>())
            {
                floatedObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }

            floatedObject.transform.position = new Vector3(floatingObjectPosition.position.x, floatingObjectPosition.position.y, floatedObject.transform.position.z);
        }
        else
        {
            FloatedObject = null;
        }


        // A platform that has not crashed restarts from the idle animation; a crashed one keeps
        // its animator as it is.
        if (platformState != PlatformState.Crashed && animator != null)
        {
            animator.SetFloat(VELOCITY_ANIMATOR_FLOAT, 0);
            animator.SetBool(CRASH_ANIMATOR_BOOL, false);
            animator.Play(IDLE_ANIMATOR_STATE);
        }

        // Restarts the glide that StopAllCoroutines ended, since Update does nothing in
        // FlyingToEnd.
        if (platformState == PlatformState.FlyingToEnd)
        {
            AutoFlyToEnd();
        } 
    }

    public override ScriptState SaveToState()
    {
        // The carried object is stored by its LinkSaver name, or null if there is none.
        return new FloatingPlatformState
        {
            targetPosition = targetPosition,
            stayPosition = stayPosition,
            speed = speed,
            health = platformHealth,
            platformState = platformState,
            floatedObject = floatedObject ? floatedObject.GetComponent<LinkSaver>().name : null
        };
    }

    protected Vector3 GetMoveDirection()
    {
        // Keeps only the x direction: from (0,0) toward (5,3) it gives (1,0,0), and a target
        // straight above or below gives zero.
        return Vector3.Scale(targetPosition - transform.position, Vector3.right).normalized;
    }

    public override void Start()
    {
        animator = GetComponent<Animator>();
        floatingObjectPosition = transform.Find("FloatingObjectPosition").transform;
        stayPosition = transform.position;
        // A zero target counts as unset and falls back to endFloatCheckpoint, so a target exactly
        // at the origin is also replaced.
        if (targetPosition == Vector3.zero)
        {
            targetPosition = endFloatCheckpoint.transform.position;
        }

        base.Start();
    }

    protected virtual void Update()
    {
        switch (platformState)
        {
            case PlatformState.Parked:
                // Pinned every frame so physics cannot move it.
                transform.position = stayPosition;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                break;
            case PlatformState.ReadyToFly:
                StartFlight();
                break;
            case PlatformState.Flying:
                MoveToPoint(targetPosition);
                break;
            // Starts the glide once and switches to FlyingToEnd so the next frame does not start
            // another.
            case PlatformState.AutoFlyToEnd:
                AutoFlyToEnd();
                platformState = PlatformState.FlyingToEnd;
                break;
            case PlatformState.FlyingToEnd:
                break;
            case PlatformState.Arrived:
                break;
            default:
                break;
        }

        // Checked in every state; because Crash sets Crashed, it runs only once.
        if (platformHealth <= 0 && platformState != PlatformState.Crashed)
        {
            Crash();
        }
    }

    protected virtual void StartFlight()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        platformState = PlatformState.Flying;
    }

    public virtual void FinishFlight()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().isKinematic = true;

        // The arrival point becomes the new rest position used by Parked.
        stayPosition = targetPosition;
        platformState = PlatformState.Arrived;
        FloatedObject = null;

        if (afterFlightFinished != null) afterFlightFinished();
    }

    protected virtual void FixFloatedObject(GameObject flObj)
    {
        flObj.transform.SetParent(transform);

        if (flObj.GetComponent<Rigidbody2D>())
        {
            flObj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        flObj.transform.position = new Vector3(floatingObjectPosition.position.x, floatingObjectPosition.position.y, flObj.transform.position.z);
        if (afterFixedFloatedObject != null) afterFixedFloatedObject();
    }

    protected virtual void UnfixFloatedObject(GameObject flObj)
    {
        if (flObj)
        {
            flObj.transform.SetParent(null);
        }
    }

    private Vector2 FindDirectionToTarget(Vector3 target)
    {
        var difference = target - transform.position;
        var directionVector = difference / difference.magnitude;
        return directionVector;
    }
    
    protected void MoveToPoint(Vector3 target)
    {
        // Only the x velocity is driven, and y keeps whatever physics gives it. FloatedObject must
        // be set while Flying because it is dereferenced here; each frame it gets the platform's
        // velocity and is snapped to the anchor.
        if (Vector2.Distance(transform.position, target) > AUTO_FLY_DISTANCE)
        {
            var direction = FindDirectionToTarget(target);
            GetComponent<Rigidbody2D>().velocity = new Vector2(direction.x * speed, GetComponent<Rigidbody2D>().velocity.y);

            if (FloatedObject.GetComponent<Rigidbody2D>())
            {
                FloatedObject.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
            }

            FloatedObject.transform.position = floatingObjectPosition.position;
            stayPosition = transform.position;
        }
        else
        {
            // Close enough to the target: on the next frame Update starts the glide.
            platformState = PlatformState.AutoFlyToEnd;
        }
    }

    protected virtual void AutoFlyToEnd() 
    {
        StartCoroutine(AutoFlyToEndRoutine());
    }

    private IEnumerator AutoFlyToEndRoutine()
    {
        yield return new WaitForEndOfFrame();

        // The velocity is fixed once: a target 3 units to the right with speed 2 gives (2,0) for
        // the whole glide.
        var velocity =  (Vector2) (targetPosition - transform.position).normalized * speed;

        // Kinematic, so gravity and collisions cannot bend the straight glide.
        GetComponent<Rigidbody2D>().isKinematic = true;
        // The flight ends within 0.5 units of the target, or once the platform has passed it.
        while (Vector2.Distance(transform.position, targetPosition) > 0.5f &&
            Vector2.Dot((Vector2)(targetPosition - transform.position), velocity) >= 0f)
        {
            GetComponent<Rigidbody2D>().velocity = velocity;

            // FloatedObject is dereferenced here as well, so it must be set during the glide.
            if (FloatedObject.GetComponent<Rigidbody2D>())
            {
                FloatedObject.GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity;
            }

            yield return new WaitForEndOfFrame();
        }

        // Reached within 0.5 units of the target, or as soon as the dot product turns negative
        // because the platform has passed it.
        FinishFlight();
    }

    public virtual void Crash()
    {
        GetComponent<Rigidbody2D>().isKinematic = true;
        // Releasing through the property unparents the carried object before the crash animation
        // plays.
        FloatedObject = null;
        animator.SetBool(CRASH_ANIMATOR_BOOL, true);
        GetComponent<AudioSource>().Play();
        // Crashed is set last and stops Update from calling Crash again.
        platformState = PlatformState.Crashed;
    }

    [Serializable]
    public class FloatingPlatformState : ScriptState
    {
        public SerializableVector3 targetPosition;
        public SerializableVector3 stayPosition;
        public string floatedObject;
        public float speed;
        public PlatformState platformState;
        public float health;
    }
}
