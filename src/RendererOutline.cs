/*
 * Highlights any renderers by swapping each one's material shader for outlineShader, then
 * restoring the saved shaders. When none are assigned, the child renderers are used.
 */
using UnityEngine;


public class RendererOutline : OutlineBase
{
    public Shader outlineShader;
    private Shader[] defShaders;

    public Renderer[] renderers;


    protected override void Init()
    {
        base.Init();
        if (renderers == null || renderers.Length == 0)
        {
            renderers = GetComponentsInChildren<Renderer>();
        }
        defShaders = new Shader[renderers.Length];
        for (int i = 0; i < defShaders.Length; i++)
        {
            // Accessing .material gives each renderer its own material instance, and its original
            // shader is saved here.
            defShaders[i] = renderers[i].material.shader;
        }
    }


    public override void SwitchVisibility(bool visible)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.shader = visible ? outlineShader : defShaders[i];
        }
    }
}
