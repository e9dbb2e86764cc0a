using UnityEngine;

/// <summary>
/// Base for followers that ease along a computed path, optionally kept between two border
/// transforms.
/// </summary>
public abstract class FollowApproximately : MonoBehaviour {
	/// <summary>
	/// The target.
	/// </summary>
	public Transform target;
	
	/// <summary>
	/// The left border.
	/// </summary>
	public Transform leftBorder;

	/// <summary>
	/// The right border.
	/// </summary>
	public Transform rightBorder;

	/// <summary>
	/// The lerp rate.
	/// </summary>
	public float smooth = 1;

	protected float minX() {
		if (leftBorder != null) {
			return leftBorder.transform.position.x;
		}
		// A missing border leaves that side unbounded.
		return float.NegativeInfinity;
	}

	protected float maxX() {
		if (rightBorder != null) {
			return rightBorder.transform.position.x;
		}
		return float.PositiveInfinity;
	}

	protected abstract Vector3 nextPosition(float deltaTime);

	protected virtual void FixedUpdate() {
		// Time.deltaTime called inside FixedUpdate returns the fixed step.
		this.transform.position = nextPosition(Time.deltaTime);
	}

	/// <summary>
	/// Estimates velocity from a 0.01 s step taken from the current position; the transform is left
	/// unchanged.
	/// </summary>
	public Vector3 Velocity() {
		float testDeltaTime = 0.01f;
		return (nextPosition(testDeltaTime) - this.transform.position) / testDeltaTime;
	}
}
