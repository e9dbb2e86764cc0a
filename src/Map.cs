using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Dictionary of the save data. Reading a missing key gives default(V) and adds nothing; Add
/// overwrites a key that is already there.
/// </summary>
[Serializable]
public class Map<K, V> : IEnumerable<KeyValuePair<K, V>>
{
	private Dictionary<K, V> dictionary = new Dictionary<K, V>();

	public V this[K key] {
		get {
			V value;
			return dictionary.TryGetValue(key, out value) ? value : default(V);
		}
		set { dictionary[key] = value; }
	}

	public int Count { get { return dictionary.Count; } }

	public void Add(K key, V value) {
		dictionary[key] = value;
	}

	public bool ContainsKey(K key) {
		return dictionary.ContainsKey(key);
	}

	public bool Remove(K key) {
		return dictionary.Remove(key);
	}

	public IEnumerable<K> Keys() {
		return dictionary.Keys.ToList();
	}

	public List<KeyValuePair<K, V>> Pairs() {
		return dictionary.ToList();
	}

	/// <summary>
	/// Runs over a copy, so the action may change the map.
	/// </summary>
	public void Each(Action<K, V> action) {
		foreach (var pair in dictionary.ToList()) {
			action(pair.Key, pair.Value);
		}
	}

	public IEnumerator<KeyValuePair<K, V>> GetEnumerator() {
		return dictionary.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() {
		return GetEnumerator();
	}
}
