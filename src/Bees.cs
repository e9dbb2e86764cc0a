using UnityEngine;

public class Bees : MonoBehaviour {
	
    public GameObject target;
    public float speed = 20.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(this.target.transform.position);
        // Facing the target first makes forward the chase direction; speed is in units per second.
        transform.position += transform.forward * Time.deltaTime * this.speed;
	}
}
