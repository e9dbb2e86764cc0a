/*
 * Pairs the transform a camera should follow with the zoom it should reach, which defaults to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraOrder {
	public Transform followedObject;
    public float desiredZoom = 1.0f;

    public CameraOrder(Transform followedObject, float desiredZoom = 1.0f) {
        this.followedObject = followedObject;
        this.desiredZoom = desiredZoom;
    }
}
