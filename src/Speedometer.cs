/*
 * Estimates speed from a sliding window of positions. Each physics step adds the current point,
 * drops points older than measureTime, and divides the distance from the oldest kept point by the
 * elapsed game time. Loading state empties the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Speedometer : DieWithGloryScript {

	public const float measureTime = 0.1f;

	Queue<TrajectoryPoint> trajectory = new Queue<TrajectoryPoint>();
	public float measuredVelocity;
	public const float velocityThreshold = 0.1f;

    protected override void LoadFromState(ScriptState scriptState)
    {
        trajectory.Clear();
    }

    void FixedUpdate () {
		trajectory.Enqueue (new TrajectoryPoint (transform.position, TimeManager.GameTime()));
		while (trajectory.Peek ().time < TimeManager.GameTime () - measureTime) {
			trajectory.Dequeue ();
		}

		// Example: 0.5 units over 0.1 s gives 5, above velocityThreshold, so Moving is true.
		measuredVelocity = ((transform.position - trajectory.Peek ().position) / (TimeManager.GameTime () - trajectory.Peek ().time)).magnitude;
	}

	public bool Moving() {
		return measuredVelocity > velocityThreshold;
	}

    public bool IsWalkingToWall(float since = Mathf.NegativeInfinity)
    {
        // True only when since lies more than measureTime back and speed is under the threshold.
        return (since < TimeManager.GameTime() - measureTime) && (!Moving());
    }
}

public class TrajectoryPoint {
	public Vector3 position;
	public float time;

	public TrajectoryPoint(Vector3 position, float time) {
		this.position = position;
		this.time = time;
	}
}
