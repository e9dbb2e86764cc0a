using UnityEngine;

/// <summary>
/// One live T, reached through Instance. A T already in the scene becomes the instance; otherwise
/// the first use makes one from the [Prefab] of T under Resources, or a new GameObject with T when
/// no prefab stands. A persistent prefab survives scene loads; any other instance goes with its
/// scene and is made again on the next use. ConfigureSingletoneInstance runs once per instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				var found = FindObjectOfType<T>() as Singleton<T>;
				if (found != null) {
					found.BecomeInstance();
				} else {
					Create();
				}
			}
			return instance;
		}
	}

	private static PrefabAttribute Prefab() {
		var attributes = typeof(T).GetCustomAttributes(typeof(PrefabAttribute), true);
		return attributes.Length > 0 ? (PrefabAttribute)attributes[0] : null;
	}

	private static void Create() {
		var prefab = Prefab();
		string name = prefab != null ? prefab.Name : typeof(T).Name;
		var original = prefab != null ? Resources.Load<GameObject>(prefab.Name) : null;
		GameObject go;
		if (original != null) {
			go = (GameObject)Instantiate(original);
			go.name = name;
		} else {
			go = new GameObject(name);
		}
		// Awake of the new component makes it the instance; an inactive prefab gets no Awake yet.
		var component = go.GetComponent<T>();
		if (component == null) {
			component = go.AddComponent<T>();
		}
		if (instance == null) {
			(component as Singleton<T>).BecomeInstance();
		}
	}

	private void BecomeInstance() {
		instance = this as T;
		var prefab = Prefab();
		if (prefab != null && prefab.Persistent) {
			DontDestroyOnLoad(gameObject);
		}
		ConfigureSingletoneInstance();
	}

	/// <summary>
	/// A second copy, e.g. a persistent manager placed again in a later scene, removes itself.
	/// </summary>
	protected virtual void Awake() {
		if (instance == null) {
			BecomeInstance();
		} else if (instance != this) {
			Debug.LogWarning("Second " + typeof(T).Name + " destroyed: " + gameObject.name);
			Destroy(gameObject);
		}
	}

	protected virtual void ConfigureSingletoneInstance() {
	}
}
