/*
 * Full-screen image effect: each rendered frame is blitted through the effect's material after its
 * _Color is set from the public color field.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[ExecuteInEditMode]
public class AdditiveColor : ImageEffectBase {
    const string SHADER = "DieWithGlory/ImageEffects/AdditiveColor";
    public Color color;

    void Awake()
    {
        if (shader == null)
        {
            shader = Shader.Find(SHADER);
        }
    }
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		material.SetColor("_Color", color);
		Graphics.Blit(source, destination, material);
	}
}
