/*
 * A climbable ladder whose path is a polyline through its child LadderCheckpoint positions.
 * Activation hands it to the ladder control with ClimbDirection. While climbing, SetVikingSpeed
 * finds the segment nearest the handle, lets go at either end, or sets a velocity along the
 * segment plus a pull back toward it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Ladder : ActivatableObject
{
    protected const float maxSpeed = 3;
    protected const float centricSpeedPerDeltaX = 30;
    public int ClimbDirection { get; set; } 

    List<Vector2> polyline;
    [Serializable]
    public class State : ScriptState { }
    State state = new State();
    public override ScriptState SaveToState() {
        return state;
    }
    protected override void LoadFromState (ScriptState scriptState) {
        state = scriptState as State;
    }

    public override void Start()
    {
        base.Start();
        // Points keep the order GetComponentsInChildren returns; the first acts as the bottom and
        // the last as the top.
        polyline = GetComponentsInChildren<LadderCheckpoint>().Select(cp => cp.transform.position.xy()).ToList();
    }

    const float distanceToRelease = 0.5f;

    const float eps = 0.001f;

    int GetCurrentSegment(Vector2 target, int desiredMoveDirection)
    {
        var result = 0;
        var min = float.PositiveInfinity;
        for (var i = 0; i < polyline.Count - 1; i++)
        {
            var projection = (Vector2)Math3d.ProjectPointOnLineSegment(polyline[i], polyline[i+1], target);
            var distance = (projection - target).magnitude;
            // A clearly closer segment wins. Within eps of the best, a later segment wins only
            // when moving up, so at a joint an upward climber takes the higher segment.
            if (distance < min - eps || (distance < min + eps && desiredMoveDirection > 0))
            {
                min = distance;
                result = i;
            }
        }
        return result;
    }

    public void SetVikingSpeed(Rigidbody2D body, int desiredMoveDirection, Transform ladderHandle)
    {
        var target = ladderHandle.transform.position.xy();
        var segmentNumber = GetCurrentSegment(target, desiredMoveDirection);
        var segmentA = polyline[segmentNumber];
        var segmentB = polyline[segmentNumber + 1];
        var nearestPoint = (Vector2)Math3d.ProjectPointOnLineSegment(segmentA, segmentB, ladderHandle.transform.position.xy());

        {
            var distanceToTop = (nearestPoint - polyline.Last()).magnitude;
            // Reaching the last point while moving up, or the first while moving down, releases
            // the ladder instead of setting a speed.
            if (distanceToTop < eps && desiredMoveDirection > 0)
            {
                SceneManager.ladderControl.ForgetLadder(this);
                return;
            }
            var distanceToBottom = (nearestPoint - polyline.First()).magnitude;
            if (distanceToBottom < eps && desiredMoveDirection < 0)
            {
                SceneManager.ladderControl.ForgetLadder(this);
                return;
            }
        }

        var direction = (segmentB - segmentA).normalized;

        var distanceToTarget = nearestPoint - target;
        var acceleration = distanceToTarget.magnitude;
        body.velocity = Vector2.zero;
        body.velocity += desiredMoveDirection * maxSpeed * direction;
        // The pull grows with the square of the offset: an offset of 0.1 gives 0.1 × 0.1 × 30 =
        // 0.3 toward the segment, added to 3 along it.
        body.velocity += distanceToTarget * acceleration * centricSpeedPerDeltaX;
    }
    protected override ActivationResult ActivateInternal () {
        SceneManager.ladderControl.TakeLadder(this, ClimbDirection);
        return ActivationResult.Successful;
    }
}
