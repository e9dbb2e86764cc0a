using UnityEngine;

/// <summary>
/// Holds edge positions and offsets only; it has no behaviour of its own.
/// </summary>
public class FixedBackground : MonoBehaviour {

    public Vector3 visibilityLeftEdge;
    public Vector3 visibilityRightEdge;

    public float leftOffset;
    public float rightOffset;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
