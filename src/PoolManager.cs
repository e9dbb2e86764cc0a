/*
 * Routes spawn and despawn requests by resource path to one lazily created pooling system per
 * prefab, and picks the capped kind when the prefab has a Limited component. GetGameObject records
 * which system issued each instance in objectPools, so ReturnGameObject can send it back.
 * OnSceneLoaded replaces that map, notifies every system and makes a fresh parent for active
 * instances. Initialize must run before GetPoolingSystem or GetOriginalGameObject, because neither
 * calls AssureInited itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public static class PoolManager
{
	/// <summary>
	/// Keyed by resource path; null until Initialize.
	/// </summary>
	public static Dictionary<string, PoolingSystem> poolingSystems = null;
	public static Transform poolParent = null;
	public static Transform spawnedObjects = null;

	/// <summary>
	/// Maps each instance to the system that issued it. It is replaced on each scene load, so
	/// instances issued earlier are only deactivated when returned.
	/// </summary>
	public static Dictionary<GameObject, PoolingSystem> objectPools = new Dictionary<GameObject, PoolingSystem>();

	/// <summary>
	/// Runs every time that instance is reissued by GetGameObject.
	/// </summary>
	public static Dictionary<GameObject, Action> afterSpawnActions = new Dictionary<GameObject, Action>();
    public static PoolingSystem GetPoolingSystem(string path)
    {
		if(!poolingSystems.ContainsKey(path))
		{
			GameObject obj = Resources.Load(path, typeof(GameObject)) as GameObject;
            if (obj == null)
            {
                Debug.LogError("PoolManager failed to load prefab: " + path);
                return null;
            }
            var positionSaver = obj.GetComponent<PositionSaver>();
            if (positionSaver)
            {
                // Component.name is the GameObject's name, so this renames the loaded prefab to
                // its path.
                positionSaver.name = path;
            }

			PoolingSystem system;
            var limited = obj.GetComponent<Limited>();
            if (limited == null)
            {
				system = new PoolingSystem(obj, path, poolParent);
            }
			else
			{
				Debug.Log("Going to run constructor for LimitedPoolingSystem");
				system = new LimitedPoolingSystem(obj, path, poolParent, limited.maxCount);
			}

			poolingSystems.Add(path, system);
		}
        return poolingSystems[path];
    }
		
	public static void Initialize()
	{
		poolingSystems = new Dictionary<string, PoolingSystem>();
        
        // Kept across scene loads so idle pooled instances survive them.
        var i = new GameObject();
        GameObject.DontDestroyOnLoad(i);
        i.name = "Game Object Pool";
        poolParent = i.transform;
    }

    private static void AssureInited()
    {
        if (poolingSystems == null)
        {
            Initialize();
        }
    }

	public static void OnSceneLoaded()
	{
        AssureInited();

		objectPools = new Dictionary<GameObject, PoolingSystem>();
		foreach(var i in poolingSystems.Values)
		{
			i.SceneLoaded();
		}
        
        // Not marked DontDestroyOnLoad, so it and any instances still under it go away with the
        // scene.
        var s = new GameObject();
        s.name = "Spawned Objects";
        spawnedObjects = s.transform;
	}

	public static GameObject GetGameObject(string path)
	{
        AssureInited();

		PoolingSystem system = GetPoolingSystem(path);
		GameObject obj = system.GetObject();
        obj.transform.SetParent(spawnedObjects);

		// A reissued instance is already mapped.
		if(!objectPools.ContainsKey(obj))
		{
			objectPools.Add(obj, system);
		}

		if(afterSpawnActions.ContainsKey(obj))
		{
			afterSpawnActions[obj]();
		}

        //это нужно для того, чтобы в GameManager перерегистрировать новые объекты после их восстановления из пула
        obj.GetComponentsInChildren<DieWithGloryScript>(true).ToList().ForEach(dradero => dradero.Start());

        return obj;
	}

    public static GameObject GetOriginalGameObject(string path)
    {
        var system = GetPoolingSystem(path);
        return system.original;
    }


	public static void ReturnGameObject(GameObject obj)
	{
        if (!objectPools.ContainsKey(obj))
		{
			Debug.Log("PoolManager cannot receive object - disable instead: " + obj);
			obj.SetActive(false);
			return;
		}
		PoolingSystem system = objectPools[obj];
		system.ReturnObject(obj);
	}

	public static void OnSceneUnloaded()
	{
		if(poolingSystems != null)
		{
			foreach(var i in poolingSystems.Values)
			{
				i.OnSceneUnloading();
			}
		}
	}
}
