/*
 * Quad effect whose renderer material color can be set at runtime through a shader property ID
 * cached on Awake.
 */
using UnityEngine;

public class AdditiveColorFxQuad : FxQuad {

    static int COLOR_PROPERTY;

    protected override void Awake()
    {
        base.Awake();
        COLOR_PROPERTY = Shader.PropertyToID("_Color");
    }

    public void SetColor(Color color) {
        renderer.material.SetColor(COLOR_PROPERTY, color);
    }
}
