/*
 * Keeps inactive copies of one prefab in a set under a shared parent, and instantiates another
 * only when GetObject finds the set empty. ReturnObject re-parents, renames and deactivates an
 * instance before adding it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem
{
	public GameObject original;
	Transform objectParent;
	protected HashSet<GameObject> pool = new HashSet<GameObject>();
	string objectName = "ObjectName";

	public PoolingSystem (GameObject obj, string name, Transform parent)
	{
		original = obj;
		objectName = name;
		objectParent = parent;
	}

	public void SetParent(Transform poolParent)
	{
		objectParent = poolParent;
	}

	protected GameObject CreateNew()
	{
		GameObject obj = GameObject.Instantiate(original) as GameObject;
	    PrepareToPool(obj);
        return obj;
	}

	protected void PrepareToPool(GameObject obj)
	{
		// false keeps local transform values rather than the world position.
		obj.transform.SetParent(objectParent, false);
		obj.name = objectName;
		obj.SetActive(false);        
	}

	protected virtual void ExpandPool()
	{
		GameObject obj = CreateNew();
		pool.Add(obj);
	}

	public virtual void SceneLoaded()
	{

	}

	public void OnSceneUnloading()
	{
		CheckAllPoolParenting();
	}

	public void CheckAllPoolParenting()
	{
		foreach(var each in pool)
		{
			if(each.transform.parent != objectParent)
			{
				Debug.LogWarning(each.name + " is not under pool parent!");
			}
		}
	}

	public virtual void ReturnObject(GameObject obj)
	{
		PrepareToPool(obj);
		// This is a set, so returning the same instance twice stores it once.
		pool.Add(obj);
	}

	public virtual GameObject GetObject()
	{
		if(pool.Count == 0)
		{
			ExpandPool();
		}
		// HashSet order is unspecified, so which idle instance comes out is arbitrary.
		GameObject obj = System.Linq.Enumerable.First(pool);
		pool.Remove(obj);
		obj.SetActive(true);
		return obj;
	}
}
