/*
 * At Awake, shows the blurred frame left in bufferTexture by the previous level's transition and
 * fades it out. If there is no such texture, it paints the image black instead. The buffer is
 * released after the fade, so a later Awake finds it not created.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelTransitionBlurFromBuffer : MonoBehaviour
{
    public RawImage backImage;

    public RenderTexture bufferTexture;

   
    void Awake()
    {
        if (backImage != null)
        {
            // IsCreated is false when the GPU texture does not exist, for example after the
            // Release below.
            if (bufferTexture != null && bufferTexture.IsCreated())
            {
                backImage.texture = bufferTexture;
                StartCoroutine(BlendLastLevelBufferImage());
            }
            else
            {
                // Only the color is set, so this black cover stays as it is.
                backImage.color = Color.black;
            }
	        
        }
    }

    

   

    IEnumerator BlendLastLevelBufferImage()
    {
        backImage.enabled = true;

        float progress = 0f;
	    while (progress < 1f)
	    {
		    // Goes from opaque white to transparent, revealing the new level over about one
		    // second.
		    backImage.color = Color.Lerp(Color.white, new Color(1f, 1f, 1f, 0f), progress);
		    
		    progress += Time.deltaTime;
		    
            yield return new WaitForEndOfFrame();
	    }

        // Frees the GPU memory so the snapshot is not shown again.
        bufferTexture.Release();
        
        backImage.enabled = false;
    }
}
