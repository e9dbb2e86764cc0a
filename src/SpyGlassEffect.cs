/*
 * Shows a spyglass view: it turns on the frame object and the blur effect, then animates blurSize
 * along focusAnimation. If a CameraOffer is given, it also drives the offer's desired zoom along
 * zoomAnimation. Hide turns everything off at once. Show and Hide report through OnEnableEffect.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class SpyGlassEffect : MonoBehaviour
{
    public AnimationCurve focusAnimation;

    public AnimationCurve zoomAnimation;

    public float focusSpeed;

    public BlurOptimized blurEffect;

    public GameObject frameObject;
	
	/// <summary>
	/// Starts as a no-op delegate, so invoking it never fails for lack of listeners.
	/// </summary>
	public Action<bool> OnEnableEffect = val => {};

	private static Action<bool> bcm;

	

    public void Show(CameraOffer cameraOffer = null)
    {
        // Stops a show already in progress, so repeated calls restart the animation from the
        // start.
        StopAllCoroutines();

        StartCoroutine(ShowRoutine(cameraOffer));
		
		OnEnableEffect(true);
    }

    public void Hide()
    {
        frameObject.SetActive(false);
        blurEffect.blurSize = 0;
        blurEffect.enabled = false;
		
		OnEnableEffect(false);
    }
	
    private IEnumerator ShowRoutine(CameraOffer cameraOffer = null)
    {
        frameObject.SetActive(true);

        blurEffect.enabled = true;

        float progress = 0;

        // Progress is advanced before evaluating, so the last evaluation uses a value just past 1.
        while (progress <= 1)
        {
            progress += Time.deltaTime * focusSpeed;

            blurEffect.blurSize = focusAnimation.Evaluate(progress);

            if (cameraOffer != null)
            {
                // Zoom follows the same progress as the blur, so both curves run over the same
                // time.
                cameraOffer.valueSetter.Value.desiredZoom = zoomAnimation.Evaluate(progress);
            }
            yield return new WaitForEndOfFrame();
        }

        // The blur is turned off when the animation ends, but the frame stays until Hide.
        blurEffect.enabled = false;
    }
}
