/*
 * Deactivate returns this splash object to PoolManager for reuse.
 */
using UnityEngine;

public class WaterSplash : MonoBehaviour {
	public void Deactivate()
	{
		PoolManager.ReturnGameObject(gameObject);
	}
}
