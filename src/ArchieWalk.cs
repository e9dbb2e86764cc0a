/*
 * Walks the object along x toward target each physics step, faster when farther away, and records
 * that step's displacement as velocity. Update faces the walking direction, or the viking while a
 * dialog runs, and drives the Walking animator bool.
 */
using System;
using UnityEngine;

public class ArchieWalk : MonoBehaviour {
	public Transform target;
	public float smooth = 1;
	public float maxSpeed = 6;
	public float minSpeed = 3;
	public float distanceForMaxSpeed = 10;
	public Vector3 velocity;

	private float DistanceByX() {
		return Mathf.Abs(target.position.x - transform.position.x);
	}

	private RagnarFacing facing;
	private Animator animator;

	private void Awake() {
		facing   = GetComponent<RagnarFacing>();
		animator = GetComponentInChildren<Animator>();

		DialogManager.onDialogStarted += (obj) => {
			listeningStory = true;
		};
		DialogManager.onDialogEnded += () => {
			listeningStory = false;
		};
	}

	private bool listeningStory;

	private Vector3 lerpedPosition(float lerpTime) {
		// Fraction of the x gap covered after time lerpTime: 1 - 2^(-t/smooth). With smooth 1, t =
		// 1 covers half the gap and t = 2 covers three quarters.
		var mult  = 1 - 1 / Mathf.Pow(2, lerpTime / smooth);
		var going = transform.position.change(x: Mathf.Lerp(transform.position.x, target.position.x, mult));
		return going;
	}

	private float lerpTime(float deltaTime) {
		// Mathf.Lerp clamps its factor to [0, 1]: with the defaults, a distance of 5 gives speed
		// 4.5, and a distance of 10 or more gives 6.
		var speed = Mathf.Lerp(minSpeed, maxSpeed, DistanceByX() / distanceForMaxSpeed);
		var time  = Algorithms.BinarySearch(0, 1e9f, t => (transform.position - lerpedPosition(t)).magnitude < speed * deltaTime);
		return time;
	}

	private Vector3 nextPosition(float deltaTime) {
		return lerpedPosition(lerpTime(deltaTime));
	}

	private void ChangePosition() {
		transform.position = nextPosition(Time.fixedDeltaTime);
	}

	private void FixedUpdate() {
		if (target != null) {
			var oldPosition = transform.position;
			ChangePosition();
			velocity = transform.position - oldPosition;
		}
	}

	private void Update() {
		if (velocity.magnitude > 0.001f) {
			facing.FlipToDirection(velocity);
		} else if (listeningStory) {
			facing.FlipToDirection(SceneManager.viking.transform.position - transform.position);
		}

		animator.SetBool("Walking", velocity.magnitude > 0.001f);
	}
}
