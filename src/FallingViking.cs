/*
 * Pooled falling viking. InitializeViking turns physics on, sets the VikingNum animator index and
 * optionally screams. On touching Ground it freezes and goes back to the pool, after the smash
 * sound if it screamed.
 */
using UnityEngine;

public class FallingViking : MonoBehaviour
{
	Animator animator;
	FallingVikingSound vikingSound;
	bool withSound = true;

	void Awake()
	{
		animator = GetComponent<Animator>();
		vikingSound = GetComponent<FallingVikingSound>();
	}

	public void InitializeViking(int vikingIndex, bool withScream)
	{
		// Physics is turned back on here because landing leaves the body kinematic when it returns
		// to the pool.
		GetComponent<Rigidbody2D>().isKinematic = false;
		animator.SetInteger("VikingNum", vikingIndex);
		if (withScream)
			vikingSound.PlayScreamSound();
		else
			vikingSound.StopScreaming();
		withSound = withScream;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.CompareTag("Ground"))
		{
			GetComponent<Rigidbody2D>().isKinematic = true;
			if (withSound)
			{
				vikingSound.StopScreaming();
				// The object returns to the pool only when the smash promise resolves.
				vikingSound.Smash().Then(() => { PoolManager.ReturnGameObject(gameObject); });
			}else
            {
				PoolManager.ReturnGameObject(gameObject);
			}
		}
	}
}
