/*
 * Holds references to a strict and a desired bounds object.
 */
using UnityEngine;

public class CameraBounds : MonoBehaviour {

    public GameObject strictBounds;
    public GameObject desiredBounds;

}
