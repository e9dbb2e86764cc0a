/*
 * Moves a mount's transform along point lists taken from two chase paths. It runs right along one
 * path and hops diagonally to the other when CurrentPath is reassigned. Setting CurrentPath from
 * one non-null path to another turns off collisions with the old path and calls ChangePath.
 * ChangePath first runs a short transition route to a raycast hit on the new path. When that leg
 * finishes, it turns collisions with the new path back on and runs the new path's points ahead of
 * the mount. RunRoutine drives both legs, and runRoutine holds the latest one so it can be stopped
 * before another starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChaseMount : Mount
{
    [Serializable]
    protected class ChaseMountState : ScriptState
    {
        /// <summary>
        /// True while RunRoutine is walking a route; the loop also reads it, so clearing it from
        /// outside ends the route after the current frame.
        /// </summary>
        public bool running;
        /// <summary>
        /// True during the diagonal transition leg; while set, the CurrentPath setter ignores new
        /// values.
        /// </summary>
        public bool switchingPath;
    }

    [SerializeField]
    protected ChaseController chaseController;
    public LayerMask mask;
    protected IEnumerator runRoutine;
    protected ChaseMountState mountState = new ChaseMountState();

    private ChasePath currentPath;
    public ChasePath CurrentPath
    {
        get
        {
            return currentPath;
        }

        set
        {
            // A path change requested mid-transition is dropped rather than interrupting the hop
            // in progress.
            if (value != currentPath && !mountState.switchingPath)
            {
                ChasePath _last = currentPath;
                currentPath = value;
                // If either side is null, as on the first assignment or when LoadFromState clears
                // it, only the field changes: there is no movement and no physics toggle.
                if (_last != null && currentPath != null)
                {
                    // Collisions with the path being left are ignored so the mount can pass off it
                    // during the hop.
                    SwitchPhysicsForPath(_last, true);
                    ChangePath(currentPath);
                }
            }
        }
    }

    public float runSpeed = 6f;
    public float switchPathSpeed = 8f;

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        mountState.switchingPath = false;
        mountState.running = false;
        // Because switchingPath was just cleared, this reaches the setter's null check and only
        // resets the field.
        CurrentPath = null;
        if (runRoutine != null)
        {
            StopCoroutine(runRoutine);
        }
    }

    public override void Awake()
    {
        base.Awake();
        if (chaseController == null)
        {
            chaseController = FindObjectOfType<ChaseController>();
        }
    }

    public void ChangePath(ChasePath destinationPath)
    {
        mountState.switchingPath = true;
        if (runRoutine != null)
        {
            StopCoroutine(runRoutine);
        }

        // The transition route runs at switchPathSpeed. Its callback clears switchingPath, turns
        // collisions with the destination back on and chains the destination's forward route at
        // runSpeed. If the raycast found nothing, the transition route holds only the current
        // position, so it completes in one frame and the mount route starts from where the mount
        // stands.
        runRoutine = RunRoutine(PrepareTransitionPath(destinationPath), () =>
        {
            mountState.switchingPath = false;
            SwitchPhysicsForPath(destinationPath, false);
            runRoutine = RunRoutine(PrepareMountPath(destinationPath), null, runSpeed);
            StartCoroutine(runRoutine);
        }
        , switchPathSpeed);

        StartCoroutine(runRoutine);
    }

    protected void SwitchPhysicsForPath(ChasePath path, bool ignoreCollisions)
    {
        if (path != null)
        {
            path.collider.IgnoreCollision(gameObject, ignoreCollisions);
            path.SetObstaclesActive(!ignoreCollisions, gameObject);
        }
    }

    protected List<Vector2> PrepareTransitionPath(ChasePath toPath)
    {
        List<Vector2> result = new List<Vector2>();
        result.Add(transform.position);

        // Aims 45 degrees up when heading for the upper path and 45 degrees down for any other
        // path, then casts 5 units against mask.
        Vector2 dir = toPath == chaseController.upperPath ? Extensions.GetDirectionVector2DFromAngle(45) : Extensions.GetDirectionVector2DFromAngle(-45);
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, dir, 5f, mask);

        // Takes the first hit whose collider belongs to the destination path, skipping hits on
        // anything else the mask lets through.
        RaycastHit2D hit = hits.FirstOrDefault(h => h.collider.GetComponentInParent<ChasePath>() == toPath);

        // A default RaycastHit2D converts to false, so a miss adds no second point.
        if (hit)
        {
            result.Add(hit.point);
        }

        return result;
    }

    protected List<Vector2> PrepareMountPath(ChasePath toPath)
    {
        List<Vector2> result = new List<Vector2>();
        result.Add(transform.position);

        // Keeps only points strictly right of the mount's current x, in path order, so the route
        // never runs backward.
        result.AddRange(toPath.path.Where(pathPoint => pathPoint.x > transform.position.x).ToList());
        return result;
    }

    /// <summary>
    /// Every route built here starts with the current position, so route.Count is at least 1 in
    /// practice. An empty route would skip both movement and onRouteFinish.
    /// </summary>
    protected IEnumerator RunRoutine(List<Vector2> route, Action onRouteFinish = null, float speed = 6)
    {
        int currentPointIndex = 0;

        if (route.Count > 0)
        {
            mountState.running = true;

            while (mountState.running && currentPointIndex < route.Count)
            {
                // Each frame restarts the lerp from where the mount now is, so it moves about
                // speed*deltaTime units toward the point. For example, speed 6, deltaTime 0.02 and
                // 3 units left give progress 0.04, a 0.12-unit step.
                Vector3 startPosition = transform.position;
                float progress = 0;
                float distance = Vector2.Distance(startPosition, route[currentPointIndex]);

                if (distance > 0)
                {
                    // Progress reaches 1 only on the frame when speed*deltaTime covers the
                    // remaining distance, and Lerp then clamps exactly onto the point.
                    progress += Time.deltaTime * speed / distance;

                    transform.position = Vector3.Lerp(startPosition, route[currentPointIndex], progress);
                }
                else
                {
                    // Standing on the point already counts as reaching it, which avoids dividing
                    // by zero.
                    progress = 1;
                }

                if (progress >= 1)
                {
                    // Reaching the last point clears running to end the loop; otherwise the next
                    // point becomes the target.
                    if (currentPointIndex + 1 >= route.Count)
                    {
                        mountState.running = false;
                    }
                    else
                    {
                        currentPointIndex++;
                    }
                }

                yield return new WaitForEndOfFrame();
            }

            // Runs whenever the loop exits, including when running was cleared elsewhere, but not
            // if the coroutine was stopped with StopCoroutine.
            if (onRouteFinish != null)
            {
                onRouteFinish();
            }
        }
    }
}
