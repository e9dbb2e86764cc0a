/*
 * Keeps a yes/no flag for whether this object's box overlaps anything on the chosen layers. The
 * flag is set once in Start, then checked again on each trigger enter or exit, and
 * OnCollidedChanged fires only when it flips.
 */
using System;
using UnityEngine;

public class CollideCheckTrigger : MonoBehaviour
{
	public event Action<bool> OnCollidedChanged;

	public LayerMask layers;

	private BoxCollider2D collider;

	public bool collided;

	public Collider2D[] results = new Collider2D[1];

	private void Awake()
	{
		this.collider = base.GetComponent<BoxCollider2D>();
	}

	private void Start()
	{
		this.collided = this.Collided();
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		this.CheckCollided();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		this.CheckCollided();
	}

	private void CheckCollided()
	{
		bool nowCollided = this.Collided();
		if (this.collided != nowCollided)
		{
			this.collided = nowCollided;
			if (OnCollidedChanged != null)
			{
				this.OnCollidedChanged(this.collided);
			}
		}
	}

	public bool Collided()
	{
		Vector3 min = this.collider.bounds.center - this.collider.bounds.extents;
		Vector3 max = this.collider.bounds.center + this.collider.bounds.extents;
		// Re-querying the whole box means a single exit event does not clear the flag. With two
		// colliders inside and one leaving, the count stays above zero and nothing fires. A
		// one-slot buffer is enough for a yes/no answer.
		return Physics2D.OverlapAreaNonAlloc(min, max, this.results, this.layers) > 0;
	}
}
