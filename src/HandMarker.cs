/*
 * Declares an empty MonoBehaviour that carries no data or behaviour.
 */
using UnityEngine;

public class HandMarker : MonoBehaviour {

}
