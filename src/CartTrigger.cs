/*
 * Passes the viking's entry into this 2D trigger to the cart, which may then open the gate and
 * run.
 */
using UnityEngine;

public class CartTrigger : MonoBehaviour
{
	public Cart cart;

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject == SceneManager.viking)
		{
			cart.OnVikingNearGates();
		}
	}
}
