/*
 * Covers the screen with a blurred snapshot of the current frame when LevelManager starts loading
 * a new level. It registers itself as the manager's transition effect, which reports progress
 * through IsTransitionDone. When the main camera has a BlurredScreenGrabber child, the grabber is
 * told to write the next frame into bufferTexture. After the end of that frame, the texture is
 * shown on targetImage and faded in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;


public class LevelBlurTransitionEffect : LevelTransitionEffect
{
    public RawImage targetImage;
	public RenderTexture bufferTexture;
	
	public override bool IsTransitionDone { get; set; }


	void Start ()
	{
        Singleton<LevelManager>.Instance.OnStartLoadingNewLevel += Show;
		// This object replaces whatever transition effect was registered before it.
		Singleton<LevelManager>.Instance.levelTransitionEffect = this;
	}

    public void Show(Level loadingLevel)
    {
		var bsg = Camera.main.GetComponentInChildren<BlurredScreenGrabber>();
		if (bsg != null && targetImage != null)
		{
			StartCoroutine(ShowRoutine(bsg));
			
			// Set after StartCoroutine returns; the routine has only reached its first yield by
			// then, so its final true is not overwritten.
			IsTransitionDone = false;
		}
		else
		{
			// Without a grabber or image there is nothing to show, so loading is not held up.
			IsTransitionDone = true;
		}
    }

    private System.Collections.IEnumerator ShowRoutine(BlurredScreenGrabber bsg)
    {
	    bsg.GrabNextFrame(bufferTexture);
	    // Waiting for the end of the frame lets the grabber's OnRenderImage fill bufferTexture
	    // before it is displayed.
	    yield return new WaitForEndOfFrame();
	    
        targetImage.enabled = true;

        targetImage.texture = bufferTexture;

	    float progress = 0f;
	    while (progress < 1)
	    {
		    targetImage.color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, progress);
		    
		    // Alpha rises by deltaTime, so the fade takes about one second.
		    progress += Time.deltaTime;
		    
		    yield return null;
	    }

		IsTransitionDone = true;
    }



    void OnDisable()
    {
        if (Singleton<LevelManager>.Instance != null)
        {
            Singleton<LevelManager>.Instance.OnStartLoadingNewLevel -= Show;
	        // Clears the registration so the manager does not keep a disabled effect.
	        Singleton<LevelManager>.Instance.levelTransitionEffect = null;
        }
    }
}
