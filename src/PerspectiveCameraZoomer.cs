/*
 * Moves a perspective camera along Z so its view tracks CameraFollow's zoom. Start finds the
 * distance at which the frustum height matches the visible area, and Update divides that distance
 * by currentZoom.
 */
using UnityEngine;

public class PerspectiveCameraZoomer : MonoBehaviour {
	Camera camera;
	CameraFollow cameraFollow;
	float baseDistance;
	float planePosition;

	void Awake() {
		camera = GetComponent<Camera>();
		cameraFollow = FindObjectOfType<CameraFollow>();
	}

	// Use this for initialization
	void Start () {
		float cameraHalfFov = Mathf.Tan(Mathf.Deg2Rad * (camera.fieldOfView / 2f));
		Vector3 viewportSize = cameraFollow.CalculateVisibleAreaSize(); 
		// For example, a visible height of 10 with a 60° FOV gives 5 / tan 30° ≈ 8.66.
		float baseDistance = (viewportSize.y / 2f) / cameraHalfFov;
		planePosition = transform.position.z + baseDistance;
		this.baseDistance = baseDistance;
	}
	
	// Update is called once per frame
	void Update () {
		// With a currentZoom of 2, the distance to the plane halves and the view narrows.
		transform.position = transform.position.change(z: planePosition - baseDistance / cameraFollow.currentZoom);
	}
}
