/*
 * Shows or hides a single outline mesh by toggling its MeshRenderer.
 */
using UnityEngine;


public class FlatMeshOutline : OutlineBase {

    public MeshRenderer outlineMesh;


    public override void SwitchVisibility(bool visible)
    {
        outlineMesh.enabled = visible;
    }
}
