using UnityEngine;

public class RayCast : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Debug drawing only. It shows a 100-unit ray to the right and does no physics query.
		Debug.DrawRay (transform.position, Vector2.right * 100f, Color.yellow);
	}
}
