/*
 * Fades a full-screen image to transitionColor when LevelManager starts loading a new level. It
 * registers itself as the manager's transition effect. IsTransitionDone is false while the fade
 * runs and true when it ends. Without a target image it reports done at once.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelColorTransitionEffect : LevelTransitionEffect
{
    public RawImage targetImage;
    public Color transitionColor = Color.black;


	public override bool IsTransitionDone { get; set; }

    void Start ()
    {
        Singleton<LevelManager>.Instance.OnStartLoadingNewLevel += Show;
        Singleton<LevelManager>.Instance.levelTransitionEffect = this;
    }

    public void Show(Level loadingLevel)
    {
        if (targetImage != null)
        {
			// Cleared before the coroutine starts, so the manager sees the transition as pending
			// from this call on.
			IsTransitionDone = false;
			
            StartCoroutine(ShowRoutine());
        }
        else
        {
            IsTransitionDone = true;
        }
        
    }

    private System.Collections.IEnumerator ShowRoutine()
    {
        targetImage.enabled = true;

	    float progress = 0f;
	    while (progress < 1)
	    {
		    // Keeps the color's RGB and raises alpha from 0 to transitionColor's alpha.
		    targetImage.color = Color.Lerp(new Color(transitionColor.r, transitionColor.g, transitionColor.b, 0), transitionColor, progress);
		    
		    // Progress grows by deltaTime, so the fade takes about one second.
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
	        Singleton<LevelManager>.Instance.levelTransitionEffect = null;
        }
    }
}
