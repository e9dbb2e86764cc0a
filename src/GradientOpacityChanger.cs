/*
 * Fades a mesh's material toward MaxOpacity while opaque returns true and toward MinOpacity
 * otherwise, at a rate that covers a change from 0 to 1 in Duration seconds. The material's own
 * alpha holds the state between frames, and subclasses supply opaque.
 */
using UnityEngine;

public class GradientOpacityChanger : MonoBehaviour
{
    public float Duration = 0.5f;
    public float MaxOpacity = 1f;
    public float MinOpacity = 0f;

    private Material material;
    private float opacity;
    private float opacityDerivative;
    private Color materialColor;
    private int colorProperty;

    void Awake()
    {
        // Renderer.material gives this renderer its own instance, so fades don't touch other
        // objects sharing it.
        material = GetComponent<MeshRenderer>().material;
        colorProperty = Shader.PropertyToID("_Color");
    }

    protected virtual bool opaque() {
        return false;
    }

    void Update()
    {
        if (opaque()) {
            opacityDerivative = Time.deltaTime / Duration;
        } else {
            opacityDerivative = -Time.deltaTime / Duration;
        }

        if (material.HasProperty(colorProperty))
        {
            opacity = Mathf.Clamp(material.color.a + opacityDerivative, MinOpacity, MaxOpacity);
            if (opacity != material.color.a)
            {
                material.ChangeAlpha(opacity);
            }
        }
    }

    protected void OnDestroy() {
        material.ChangeAlpha(0);
    }
}
