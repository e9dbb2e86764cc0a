/*
 * Copies a blurred version of one rendered frame into a render texture when asked. GrabNextFrame
 * stores the target and enables the component. On the next OnRenderImage, the frame is passed
 * through unchanged. A downsampled copy is then blurred with alternating vertical and horizontal
 * passes, written to the target, and the target is cleared, so each request produces one grab.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[RequireComponent(typeof (Camera))]
	public class BlurredScreenGrabber : PostEffectsBase
	{
		public enum BlurType
		{
			StandardGauss = 0,
			SgxGauss = 1,
		}

		[Range(0.0f, 2.0f)] 
		public int downsample = 1;

		public BlurType blurType = BlurType.StandardGauss;
		[Range(0.0f, 10.0f)] 
		public float blurSize = 3.0f;

		[Range(1, 4)] 
		public int blurIterations = 2;

		public Shader blurShader;
		private Material blurMaterial = null;

	    /// <summary>
	    /// Set only by GrabNextFrame and cleared after one grab, so frames without a request skip
	    /// the blur.
	    /// </summary>
	    private RenderTexture targetRenderTexture = null;

		public override bool CheckResources()
		{
			CheckSupport(false);

			// Creates the blur material from blurShader, or reuses the existing one.
			blurMaterial = CheckShaderAndCreateMaterial(blurShader, blurMaterial);

			if (!isSupported)
				ReportAutoDisable();
			return isSupported;
		}

		public void OnDisable()
		{
			// Destroys the created material on disable; CheckResources makes a new one when
			// needed.
			if (blurMaterial)
				DestroyImmediate(blurMaterial);
		}

        public void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
	        // The camera output is copied first, so the screen looks the same whether or not a
	        // grab happens.
	        Graphics.Blit(source, destination);
	        if (targetRenderTexture == null || !CheckResources())
	        {
		        return;
	        }

			// Spread is scaled down with resolution. For example, downsample 1 gives 0.5, so
			// blurSize 3 becomes an offset of 1.5.
			float widthMod = 1.0f / (1.0f * (1 << downsample));

            blurMaterial.SetVector("_Parameter", new Vector4(blurSize * widthMod, -blurSize * widthMod, 0.0f, 0.0f));
            source.filterMode = FilterMode.Bilinear;

            // Halves the size for each downsample step. For example, 1920x1080 with downsample 1
            // becomes 960x540.
            int rtW = source.width >> downsample;
            int rtH = source.height >> downsample;

            // downsample
	       
            RenderTexture rt = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);

            rt.filterMode = FilterMode.Bilinear;
            // Pass 0 does the downsample into the smaller texture.
            Graphics.Blit(source, rt, blurMaterial, 0);

            // SgxGauss uses passes 3 and 4 instead of 1 and 2.
            var passOffs = blurType == BlurType.StandardGauss ? 0 : 2;

            for (int i = 0; i < blurIterations; i++)
            {
                // Each iteration widens the spread by its index, giving offsets of 0, 1, 2 and so
                // on.
                float iterationOffs = (i*1.0f);
                blurMaterial.SetVector("_Parameter", new Vector4(blurSize * widthMod + iterationOffs, -blurSize * widthMod - iterationOffs, 0.0f, 0.0f));

                // vertical blur

                RenderTexture rt2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
                rt2.filterMode = FilterMode.Bilinear;
                Graphics.Blit(rt, rt2, blurMaterial, 1 + passOffs);
                // Each temporary texture is released once the next one holds the result, so only
                // one is held between passes.
                RenderTexture.ReleaseTemporary(rt);
                rt = rt2;

                // horizontal blur

                rt2 = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);
                rt2.filterMode = FilterMode.Bilinear;
                Graphics.Blit(rt, rt2, blurMaterial, 2 + passOffs);
                RenderTexture.ReleaseTemporary(rt);
                rt = rt2;
            }

            Debug.Log("Grab blurred screen");
	        Graphics.Blit(rt, targetRenderTexture);
	        RenderTexture.ReleaseTemporary(rt);

	        // One-shot: later frames skip the blur until GrabNextFrame is called again.
	        targetRenderTexture = null;
        }

	    public void GrabNextFrame(RenderTexture renderTexture)
	    {
		    targetRenderTexture = renderTexture;
		    // Enabling the component lets OnRenderImage run for the next frame.
		    enabled = true;	    
	    }
	}
}
