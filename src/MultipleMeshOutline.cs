/*
 * Shows or hides the outline by enabling or disabling every renderer in the list.
 */
using UnityEngine;
using System.Collections.Generic;


public class MultipleMeshOutline : OutlineBase
{
    public List<Renderer> outlineMeshes = new List<Renderer>();


    public override void SwitchVisibility(bool visible)
    {
        outlineMeshes.ForEach(mesh => mesh.enabled = visible);
    }
}
