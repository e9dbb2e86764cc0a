/*
 * Credits panel. Show activates it, resets the scroll, switches the music and returns a promise. A
 * coroutine fades the backdrop in over FADE_DURATION, then scrolls the panel up to END_POS_Y over
 * TITLES_DURATION seconds, using unscaled time so both run while the game is paused. The scroll
 * ending does not close the panel; only Hide deactivates it, restores the music and resolves the
 * promise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using RSG;
using UnityEngine.EventSystems;

public class TitlesPanel : MonoBehaviour, IPointerClickHandler
{
	private const float END_POS_Y = 5880;
	private const float TITLES_DURATION = 70;

	public float FADE_DURATION = 0.5f;

	public RectTransform movingPanel;
	public Image backImage;

	public AudioClip clip;

	private bool isInTransition;
	private bool returnLevelMusic;
	private Promise finishTitles;
	
	[ContextMenu("Show")]
	public IPromise Show(bool returnLevelMusicAfter = false)
	{
		returnLevelMusic = returnLevelMusicAfter;
		gameObject.SetActive(true);
		movingPanel.anchoredPosition = Vector2.zero;
		StartCoroutine(ShowRoutine());
		AudioManager.Instance.ChangeMusic(clip, 1f, true);
		finishTitles = new Promise();
		return finishTitles;
	}

	[ContextMenu("Hide")]
	public void Hide()
	{
		gameObject.SetActive(false);
		AudioManager.Instance.ResetMusic(returnLevelMusic);
		finishTitles.Resolve();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Clicks are ignored until the backdrop fade has finished.
		if(!isInTransition)
		{
			Hide();
		}
	}

	private IEnumerator ShowRoutine()
	{
		isInTransition = true;
		var fadeProgress = 0f;

		while(fadeProgress <= 1f)
		{
			// Progress grows before the lerp, and Mathf.Lerp clamps at 1. With FADE_DURATION 0.5
			// at 60 fps, each frame adds about 1/30, so the fade takes about 30 frames.
			fadeProgress += Time.unscaledDeltaTime / FADE_DURATION;
			backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, Mathf.Lerp(0f, 1f, fadeProgress));
			yield return new WaitForEndOfFrame();
		}

		isInTransition = false;
		yield return StartCoroutine(MoveRoutine());
	}

	private IEnumerator MoveRoutine()
	{
		var progress = 0f;
		while(progress <= 1)
		{
			progress += Time.unscaledDeltaTime / TITLES_DURATION;
			// Moving 0 to 5880 over 70 s is about 84 units per second.
			movingPanel.anchoredPosition = new Vector2(movingPanel.anchoredPosition.x, Mathf.Lerp(0f, END_POS_Y, progress));
			yield return new WaitForEndOfFrame();
		}
	}

	
}
