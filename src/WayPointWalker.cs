/*
 * Walks the object along a waypoint chain, either by lerping its position in a coroutine or by
 * issuing move commands to MoveToTarget. Setting a target fires the old waypoint's leave event and
 * applies the new one's facing through x scale. Both loops end at a null next link and idle during
 * partial pause when pauseByPartialPause is set.
 */
using UnityEngine;
using System.Collections;

public class WayPointWalker : MonoBehaviour {
	public WayPoint startWayPont;
    public float speed;
    private WayPoint m_targetWayPoint;
	public bool flipForward;

    private MoveToPositionCommand currentCommand;
	

	public bool pauseByPartialPause = true;

	[Header("Facing")]
	public bool useWaypointFacing = true;

    public WayPoint TargetWayPoint {
        get
        {
            return m_targetWayPoint;
        }
        private set {
			if (m_targetWayPoint != null) {
				m_targetWayPoint.OnMoveToNextActions();
			}
			SetFacing(value);
			m_targetWayPoint = value;
        }
    }

    void SetFacing (WayPoint point){
        if (point != null && useWaypointFacing) {
            // Example: with flipForward set, a facingRight point gives x scale -1; without it, 1.
            float flip = (flipForward) ? -1f : 1f;
            if (point.directionalFacing) {
                // Directional points face toward the point's x position relative to this object
                // rather than a fixed side.
                float facing = (point.transform.position.x > transform.position.x) ? 1f : -1f;
                // Y and z scale are set to 1 here, overwriting any other scale.
                transform.localScale = new Vector3(facing > 0 ? flip : -flip, 1f, 1f);
            } else {
                transform.localScale = new Vector3(point.facingRight ? flip : -flip, 1f, 1f);
            }
		}
	}

	public void FlipForward() {
		transform.localScale = Vector3.Scale(transform.localScale, new Vector3(-1f, 1f, 1f));
	}
	public void StartWalk(bool useRigidBody = false)
	{
		StopAllCoroutines();
		TargetWayPoint = startWayPont;
		if (useRigidBody) {
			StartCoroutine (WalkWithRigidBodyRoutine ());
		} else {
			StartCoroutine (WalkRoutine ());
		}
	}

    public void StartWalk(float delay) {
        StopAllCoroutines();
        TargetWayPoint = startWayPont;
        StartCoroutine(WalkRoutine(delay));
    }

	public void PauseWalk() {
		StopAllCoroutines();
	}

	/// <summary>
	/// Starts a fresh leg from the current position with progress 0 toward the same target.
	/// </summary>
	public void ContinueWalk() {
		StartCoroutine(WalkRoutine());
	}

	MoveToPositionCommand CreateCommandFromWaypoint(WayPoint waypoint) {
		if (waypoint != null)
        {
			// The first callback fires the waypoint's come actions, and both callbacks clear
			// currentCommand.
			return new MoveToPositionCommand (waypoint.transform.position, TimeManager.GameTime (), 
				() => {
					waypoint.OnComeActions();
                    currentCommand = null;
				}, () =>
				{
                    currentCommand = null;
                });
		}

		return null;
	}
    
	public void StopWalk() {
        MoveToTarget move = GetComponent<MoveToTarget>();
        if (move != null)
        {
            move.ResetAbilityAndStop();
        }

        StopAllCoroutines();
        m_targetWayPoint = null;
	}

	IEnumerator WalkWithRigidBodyRoutine () {
        var moveComponent = GetComponent<MoveToTarget>();
        yield return new WaitForEndOfFrame ();

		while (TargetWayPoint != null) {
			if (!pauseByPartialPause || !TimeManager.partialPause.On) {

				// если мы не работаем, и waypoint активны, даём команду пойти к waypoint'у
                if (!moveComponent.IsWorking() && !TargetWayPoint.IsComeActionsInvoked)
                {
                    currentCommand = CreateCommandFromWaypoint(TargetWayPoint);
                    moveComponent.Use(currentCommand);
                }

				// если мы не работаем, и при этом waypoint готов к тому, чтобы мы перемещались к следующему, перемещаемся
				if (TargetWayPoint.IsReadyToProceed() && !moveComponent.IsWorking())
                {
					TargetWayPoint = TargetWayPoint.next;
				}
			}

			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator WalkRoutine (float delay = 0f) {
		float progress = 0f;
		Vector3 startPosition = transform.position;
		yield return new WaitForSeconds (delay);

		while (TargetWayPoint != null) {
			if (!pauseByPartialPause || !TimeManager.partialPause.On) {
				float distance = Vector2.Distance(startPosition, TargetWayPoint.transform.position);
				if (distance > 0f)
				{
					// Example: speed 3 over a 6-unit leg at deltaTime 0.02 adds 0.01 per frame, so
					// the leg takes 2 seconds; distance ignores z.
					progress += Time.deltaTime * speed / distance;
					transform.position = Vector3.Lerp(startPosition, TargetWayPoint.transform.position, progress);
				}
				else {
					progress = 1f;
				}

				if (progress >= 1f) {
					// Come actions are retried each frame until the waypoint is ready, so the
					// walker holds at the point meanwhile.
					TargetWayPoint.OnComeActions();
					if (TargetWayPoint.IsReadyToProceed())
					{
						TargetWayPoint = TargetWayPoint.next;
						progress = 0f;
						// The next leg starts at the current x and y but the next point's z, so
						// depth snaps to that z on the leg's first step instead of being
						// interpolated.
						startPosition = (TargetWayPoint == null) ?
							transform.position
							: new Vector3(transform.position.x, transform.position.y, TargetWayPoint.transform.position.z);
					}
				}
			}
		
			yield return new WaitForEndOfFrame();
		
		}
	}
}
