/*
 * Moves the object along a waypoint chain in a coroutine, easing each leg through an animation
 * curve. When a waypoint is ready, the walker takes its next link and starts a new leg from where
 * it stands. Saved state holds position, target, progress and leg start, so LoadFromState can
 * resume the same leg.
 */
using System.Collections;
using UnityEngine;

public class SmoothWayPointWalker : WayPointWalkerBase
{
    [SerializeField]
    private AnimationCurve speedCurve;

    private Coroutine walkRoutine;

    private State state = new State();

    /// <summary>
    /// A disabled walker is saved as not walking, so a later load will not restart its coroutine.
    /// </summary>
    private void OnDisable()
    {
        state.isWalking = false;
    }


    public override void StartWalk(WayPoint waypoint = null)
    {
        base.StartWalk(waypoint);
        state.isWalking = true;
        // Any running walk is dropped first so two coroutines never move the object at once.
        StopAllCoroutines();
        walkRoutine = StartCoroutine(WalkRoutine());
    }

    public override void StopWalk()
    {
        base.StopWalk();
        state.isWalking = false;

        if (walkRoutine != null)
        {
            StopCoroutine(walkRoutine);
        }
    }

    public float GetFlyProgress()
    {
        return state.progress;
    }

    IEnumerator WalkRoutine(float initialProgress = 0f, SerializableVector3 initialPosition = null)
    {
        state.progress = initialProgress;
        Vector3 startPosition = initialPosition == null ? transform.position : (Vector3)initialPosition;
        state.initialPosition = startPosition;
        yield return new WaitForEndOfFrame();
        while (TargetWayPoint != null)
        {
            var distance = Vector2.Distance(startPosition, TargetWayPoint.transform.position);
            if (distance > 0f)
            {
                // Example: speed 2, distance 4 and deltaTime 0.1 add 0.05, so the leg takes about
                // 2 seconds before the curve reshapes it.
                state.progress += Time.deltaTime * speed / distance;
                transform.position = Vector3.Lerp(startPosition, TargetWayPoint.transform.position, speedCurve.Evaluate(state.progress));
            }
            else
            {
                state.progress = 1f;
            }

            // OnComeActions runs every frame at or past 1, and the waypoint itself decides whether
            // it fires again.
            if (state.progress >= 1f)
            {
                TargetWayPoint.OnComeActions();
            }

            // Checked regardless of progress, so a waypoint already marked as invoked lets the
            // walker leave at once.
            if (TargetWayPoint.IsReadyToProceed())
            {
                TargetWayPoint = TargetWayPoint.next;
                state.progress = 0f;
                startPosition = transform.position;
                state.initialPosition = startPosition;
            }

            yield return new WaitForEndOfFrame();

        }
        state.isWalking = false;
    }

    void LoadWalkingRoutine()
    {
        if (state.isWalking)
        {
            walkRoutine = StartCoroutine(WalkRoutine(state.progress, state.initialPosition));
        }
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        if (walkRoutine != null)
        {
            StopCoroutine(walkRoutine);
        }

        state = scriptState as State;
        transform.position = new Vector3(state.position.x, state.position.y, state.position.z);
        // The saved target is a string resolved back to an object; if nothing is found, the
        // current target stays.
        var tWp = state.targetWaypoint.gameObject();
        if (tWp != null)
        {
            Debug.LogFormat("Load enemy staet: wp {0}, progress {1}, flying? {2}", tWp.name, state.progress, state.isWalking);
            TargetWayPoint = tWp.GetComponent<WayPoint>();
        }

        LoadWalkingRoutine();
    }

    public override ScriptState SaveToState()
    {
        state.targetWaypoint = (TargetWayPoint == null ? null : TargetWayPoint.gameObject).link();
        state.position = new SerializableVector3(transform.position.x, transform.position.y, transform.position.z);
        return state;
    }

    [System.Serializable]
    class State : ScriptState
    {
        public SerializableVector3 initialPosition;
        public string targetWaypoint;
        public bool isWalking;
        public float progress;
        public SerializableVector3 position;
    }
}
