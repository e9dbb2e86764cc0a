/*
 * While a chain of the assigned rope overlaps this trigger, its horizontal position is frozen; on
 * exit, all its constraints are cleared.
 */
using UnityEngine;

public class RopeLockEffector : MonoBehaviour
{
	public Rope rope;

	/// <summary>
	/// The Unity layer index rope chains must be on; other layers are skipped before any component
	/// lookup.
	/// </summary>
	public const int ROPE_LAYER = 15;

	//***********************************************************

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.layer == ROPE_LAYER)
		{
			var chain = other.gameObject.GetComponent<RopeChain>();

			if(chain != null && chain.Rope == rope)
			{
				chain.rigidBody.constraints = RigidbodyConstraints2D.FreezePositionX;
			}
		}
	}

	//***********************************************************

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.layer == ROPE_LAYER)
		{
			var chain = other.gameObject.GetComponent<RopeChain>();

			if(chain != null && chain.Rope == rope)
			{
				// Sets None rather than the previous constraints, so any other freeze on the chain
				// is lifted too.
				chain.rigidBody.constraints = RigidbodyConstraints2D.None;
			}
		}
	}

	//***********************************************************
}
