/*
 * Caps how many instances of one prefab are out at once: GetObject records each handed-out object
 * in inUse and ReturnObject drops it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitedPoolingSystem : PoolingSystem
{
	List<GameObject> inUse = new List<GameObject>();
	int maxSize;

	public LimitedPoolingSystem (GameObject obj, string name, Transform parent, int maxSize = 0) : base (obj, name, parent)
	{
		Debug.Log("Creating new limited pooling system");
		this.maxSize = maxSize;
	}

	public override GameObject GetObject ()
	{
		var result = base.GetObject();
		inUse.Add(result);
		return result;
	}

	public override void ReturnObject (GameObject obj)
	{
		base.ReturnObject(obj);
		inUse.Remove(obj);
	}

	protected override void ExpandPool ()
	{
		if(inUse.Count < maxSize)
		{
			base.ExpandPool();
		}
		else
		{
			// The cap is reached, so the earliest instance still held goes back into the pool, and
			// base GetObject then hands it out again.
			ReturnObject(inUse[0]);
		}
	}

	public override void SceneLoaded ()
	{
		base.SceneLoaded();
		inUse.Clear();
	}
}
