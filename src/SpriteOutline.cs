/*
 * Highlights a sprite by swapping its material for outlineMaterial and swapping back to the saved
 * one.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
public class SpriteOutline : OutlineBase
{
    public Material outlineMaterial;
    private Material defMaterial;

    private SpriteRenderer spriteRenderer;


    protected override void Init()
    {
        base.Init();

        spriteRenderer = GetComponent<SpriteRenderer>();

        // Reading .material gives the renderer its own instance, and that instance is what gets
        // restored.
        defMaterial = spriteRenderer.material;
    }


    public override void SwitchVisibility(bool visible)
    {
        spriteRenderer.material = visible ? outlineMaterial : defMaterial;
    }
}
