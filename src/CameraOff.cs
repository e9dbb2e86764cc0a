/****** Attach it to any camera you don't want to have ******/
using UnityEngine;

public class CameraOff : MonoBehaviour {
	void Start(){
        // Turns off the Camera on this object at start; the object needs a Camera component.
        this.gameObject.GetComponent<Camera>().enabled = false;
	}
}
