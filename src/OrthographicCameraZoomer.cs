/*
 * Resizes an orthographic camera from CameraFollow's currentZoom by dividing the size it had at
 * Start: zoom 2 halves the size and shows half the area.
 */
using UnityEngine;

public class OrthographicCameraZoomer : MonoBehaviour {

    private Camera camera;
    private CameraFollow cameraFollow;
    private float basicSize;

    void Awake() {
        camera = GetComponent<Camera>();
        cameraFollow = FindObjectOfType<CameraFollow>();
    }

	void Start () {
        basicSize = camera.orthographicSize;
	}
	
	void Update () {
        camera.orthographicSize = basicSize / cameraFollow.currentZoom; 
	}
}
