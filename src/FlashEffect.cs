/*
 * Drives a full-screen color quad to flash the screen white. Flash runs on LevelManager's
 * checkpoint load, and SmoothFlash runs on story-line fail reload. Each public method starts a
 * coroutine only when fxQuad is set. The routines set the quad's color frame by frame with
 * Color.Lerp between the flash color and black, and switch it off at the end, except
 * FadeInRoutine, which leaves it on. The event handlers added in Start are removed in OnDisable.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Flashes screen white and then returns to original camera's background
/// </summary>
public class FlashEffect : MonoBehaviour
{
    public AdditiveColorFxQuad fxQuad;

	private const float DELAY_TIME = 0.5f;

	private const float FADE_TIME = 1f;

    void Start()
    {
        // Subscriptions are paired with the removals in OnDisable, so a disabled effect is not
        // called by LevelManager.
        Singleton<LevelManager>.Instance.OnCheckPointStartLoad += Flash;
	    Singleton<LevelManager>.Instance.OnStoryLineFailReloading += SmoothFlash;
    }

    #region Public Methods

    public void CustomFlash(float delay, float fadeTime)
    {
        if (fxQuad != null)
        {
            StartCoroutine(CustomFlashRoutine(Color.white, delay, fadeTime));
        }
    }

    public void Flash()
    {
        if (fxQuad != null)
        {
            StartCoroutine(CustomFlashRoutine(Color.white, DELAY_TIME, FADE_TIME));
        }
    }

    /// <summary>
    /// Without a quad the callback still runs immediately, so callers waiting on the peak are not
    /// left hanging.
    /// </summary>
    public void SmoothFlash(Action onMaxFlash)
    {
        if (fxQuad != null)
        {
            StartCoroutine(SmoothFlashRoutine(Color.white, onMaxFlash));
        }
        else if (onMaxFlash != null)
        {
            onMaxFlash();
        }
    }

    public void FadeIn(float delay)
    {
        if (fxQuad != null)
        {
			StartCoroutine(FadeInRoutine(Color.white, delay));
        }
    }

	#endregion
	
	#region Private Methods
    /// <summary>
    /// Jumps straight to the flash color, holds it for delay seconds, then fades to black over
    /// fadeTime. At 60 fps with fadeTime 1, that is about 60 frames.
    /// </summary>
    private IEnumerator CustomFlashRoutine(Color flashColor, float delay, float fadeTime)
    {
        fxQuad.SetActive(true);

        fxQuad.SetColor(flashColor);

        yield return new WaitForSeconds(delay);

        float progress = 0f;

        while (progress < 1)
        {
            fxQuad.SetColor(Color.Lerp(flashColor, Color.black, progress));

            progress += Time.deltaTime / fadeTime;

            yield return null;
        }

        fxQuad.SetActive(false);
    }

    private IEnumerator SmoothFlashRoutine(Color flashColor, Action onMaxFlash = null)
    {
        fxQuad.SetActive(true);

        // Overwritten on the first loop pass, because progress 0 lerps to black.
        fxQuad.SetColor(flashColor);

        // Each half takes 0.5 s, so the rise and fall together last FADE_TIME.
        float fadeTimeHalf = FADE_TIME * 0.5f;

        float progress = 0f;

        while (progress < 1)
        {
            fxQuad.SetColor(Color.Lerp(Color.black, flashColor, progress));

            progress += Time.deltaTime / fadeTimeHalf;

            yield return null;
        }

        // Called at the peak, between the rise and the fall.
        if (onMaxFlash != null)
        {
            onMaxFlash();
        }

        progress = 0f;

        while (progress < 1)
        {
            fxQuad.SetColor(Color.Lerp(flashColor, Color.black, progress));

            progress += Time.deltaTime / fadeTimeHalf;

            yield return null;
        }

        fxQuad.SetActive(false);
    }

	/// <summary>
	/// Waits, then ramps from black to the flash color over FADE_TIME. The quad is left on at full
	/// color. FadeIn never passes onDone.
	/// </summary>
	private IEnumerator FadeInRoutine(Color flashColor, float delay, Action onDone = null)
	{
		yield return new WaitForSeconds(delay);
		
		fxQuad.SetActive(true);
		
		fxQuad.SetColor(flashColor);
		
		float progress = 0f;
		
		while (progress < 1) 
		{
			fxQuad.SetColor(Color.Lerp(Color.black, flashColor, progress));
			
			progress += Time.deltaTime / FADE_TIME;
			
			yield return null;
		}
		
		if (onDone != null)
		{
			onDone();
		}
	}

	private void OnDisable()
    {
        // The manager may already be gone when this is disabled, so the instance is checked before
        // unsubscribing.
        if (Singleton<LevelManager>.Instance != null)
        {
            Singleton<LevelManager>.Instance.OnCheckPointStartLoad -= Flash;
			Singleton<LevelManager>.Instance.OnStoryLineFailReloading -= SmoothFlash;
        }
    }
    #endregion
}
