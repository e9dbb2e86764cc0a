/*
 * Makes the rigidbody kinematic and raises onDropped whenever it touches a Ground-layer object by
 * trigger or collision. In Start, the kinematic flag is routed through Persist before base setup.
 */
using UnityEngine;

public class DropToGround : DieWithGloryScript
{
	public event System.Action onDropped = () => {};

	public override void Start()
	{
		GetComponent<Rigidbody2D>().isKinematic = Persist("isKinematic", () => this == null ? false : GetComponent<Rigidbody2D>().isKinematic, false, false);

		base.Start();
	}

	public void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.layer == LayerMask.NameToLayer("Ground"))
		{
			DroppedTo(col.gameObject);
		}
	}

	public void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.layer == LayerMask.NameToLayer("Ground"))
		{
			DroppedTo(col.gameObject);
		}
	}

	void DroppedTo (GameObject obj) {
		GetComponent<Rigidbody2D>().isKinematic = true;
		onDropped();
	}

}
