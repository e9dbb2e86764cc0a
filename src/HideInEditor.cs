/*
 * Switches the MeshRenderer on at Start, in edit mode as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HideInEditor : MonoBehaviour {

    void Start() {
        GetComponent<MeshRenderer>().enabled = true;
    }

}
