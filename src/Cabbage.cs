/*
 * Makes a hanging cabbage fall as a physics body and offers it for pickup only after it has been
 * dropped and has nearly stopped moving.
 */
using UnityEngine;

public class Cabbage : ItemInitScript
{
	public Rigidbody2D rigidbody;
	public Collider2D collider;

	public void Drop ()
	{
		transform.parent = null;
		rigidbody.isKinematic = false;
		collider.enabled = true;
    }

    public override ActivationResult Predict()
    {
		return gameObject.activeSelf && !rigidbody.isKinematic && rigidbody.velocity.magnitude < 1.0f 
			? ActivationResult.Successful 
			: ActivationResult.Default;
    }
}
