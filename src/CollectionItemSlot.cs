using UnityEngine;

/// <summary>
/// Has no behaviour of its own; both messages are empty.
/// </summary>
public class CollectionItemSlot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
