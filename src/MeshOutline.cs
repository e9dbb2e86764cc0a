/*
 * Highlights meshes by swapping each renderer's material shader for outlineShader and setting the
 * outline width, then restoring the saved shaders. With accumulateVisibility, show and hide
 * requests are counted. The outline stays visible until every show has been matched by a hide.
 */
using UnityEngine;


public class MeshOutline : OutlineBase
{
    private const string OUTLINE_PROPERTY = "_Outline";

    public float outlineWidth = .0035f;

    public Shader outlineShader;
    private Shader[] defShaders;

    public bool accumulateVisibility = false;
    public MeshRenderer[] meshRenderers;
    private int visCount = 0;


    protected override void Init()
    {
        base.Init();
        // Falls back to all child MeshRenderers when none are assigned.
        if (meshRenderers == null || meshRenderers.Length == 0)
        {
            meshRenderers = GetComponentsInChildren<MeshRenderer>();
        }
        defShaders = new Shader[meshRenderers.Length];
        for (int i = 0; i < defShaders.Length; i++)
        {
            // Reading .material gives each renderer its own material instance, and its original
            // shader is kept for restoring.
            defShaders[i] = meshRenderers[i].material.shader;
        }
    }


    public override void SwitchVisibility(bool visible)
    {
        if (accumulateVisibility)
        {
            // For example, two shows and one hide leave a count of 1, so the outline stays
            // visible. The count is clamped so extra hides cannot go below 0.
            visCount += visible ? 1 : -1;
            visCount = visCount < 0 ? 0 : visCount;
            visible = visCount > 0;
        }
        for(int i = 0; i < meshRenderers.Length; i++)
        {
            meshRenderers[i].material.shader = visible ? outlineShader : defShaders[i];
            if (visible)
            {
                // The width is set again on every show, because this material has just been
                // switched to the outline shader.
                meshRenderers[i].material.SetFloat(OUTLINE_PROPERTY, outlineWidth);
            }
        }
    }
}
