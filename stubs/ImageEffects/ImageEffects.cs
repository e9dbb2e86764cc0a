// Stand-in for the Standard Assets image effects (PostEffectsBase, ImageEffectBase, BlurOptimized, SepiaTone): they hold their settings and materials; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(Camera))]
    public class PostEffectsBase : MonoBehaviour
    {
        protected bool isSupported = true;

        public virtual bool CheckResources()
        {
            return isSupported;
        }

        protected bool CheckSupport(bool needDepth)
        {
            isSupported = true;
            return isSupported;
        }

        // Reuses the material when it already runs this shader; a missing shader turns the effect off.
        protected Material CheckShaderAndCreateMaterial(Shader shader, Material material)
        {
            if (shader == null)
            {
                Debug.Log("Missing shader in " + ToString());
                enabled = false;
                return null;
            }
            if (material != null && material.shader == shader) return material;
            return new Material(shader);
        }

        protected void ReportAutoDisable()
        {
            Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
        }
    }

    [RequireComponent(typeof(Camera))]
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        private Material m_Material;

        protected Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material(shader);
                return m_Material;
            }
        }
    }

    public class BlurOptimized : PostEffectsBase
    {
        public float blurSize = 3.0f;
    }

    public class SepiaTone : ImageEffectBase
    {
    }
}
