/*
 * Plays a full-screen mobile movie through Handheld.PlayFullScreenMovie, optionally fading the
 * attached RawImage to black first. PlayVideo stores the call's options, shows the image, mutes
 * master volume and starts the routine. When playback returns, FinishPlaying hides the image if
 * unfade is set, unmutes and invokes onDone. With unfade false, the black image stays until Unfade
 * is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(RawImage))]
public class VideoPlayer : MonoBehaviour, IPointerClickHandler
{
    private System.Action onDone;
    private bool canSkip;
    private bool withFade;
    private bool unfade;

    public Cooldown skip = new Cooldown(2);
    public AudioSource music;
    private RawImage rawImage;

    public bool isPlaying;
    private bool isInitialized;

    private const string VIDEO_FORMAT = ".mp4";
    private const float FADE_DURATION = 0.75f;

    /// <summary>
    /// Lazy setup shared by PlayVideo and IsPlaying, so either works as a first call; the image
    /// starts hidden and opaque black.
    /// </summary>
    private void Init()
    {
        if (!isInitialized)
        {
            rawImage = GetComponent<RawImage>();
            rawImage.enabled = false;
            rawImage.color = Color.black;
            
            isInitialized = true;
        }
    }

    private IEnumerator MobilePlayRoutine(string path)
    {
        if (withFade)
        {
            yield return StartCoroutine(FadeRoutine());
        }

        yield return StartCoroutine(Play(path));

        FinishPlaying();
    }

    private IEnumerator Play(string path)
    {
        // The path is given without an extension and .mp4 is appended. Skippable videos cancel on
        // input, while others hide the controls.
        Handheld.PlayFullScreenMovie(path + VIDEO_FORMAT, Color.black, canSkip ? FullScreenMovieControlMode.CancelOnInput : FullScreenMovieControlMode.Hidden);
        yield return new WaitForEndOfFrame();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Skip();
    }

    public void Skip()
    {
        if (canSkip && skip.Ready())
        {
        }
    }

    private IEnumerator FadeRoutine()
    {
        float timer = 0;
        while (timer <= FADE_DURATION)
        {
            // Alpha rises with unscaled time, so the fade runs even when timeScale is 0; at timer
            // 0.375 alpha is 0.5.
            rawImage.color = new Color(0, 0, 0, Mathf.Lerp(0, 1, timer / FADE_DURATION));
            timer += Time.unscaledDeltaTime;

            yield return new WaitForEndOfFrame();
        }

        // The last loop step can end below full alpha, so the colour is set opaque here.
        rawImage.color = Color.black;
    }

    public void Unfade()
    {
        rawImage.enabled = false;
    }

    private void FinishPlaying()
    {
        if (unfade)
        { 
            rawImage.enabled = false;
        }
        
        isPlaying = false;

        AudioManager.Instance.MuteMasterVolume(false);
        onDone?.Invoke();
        // Cleared after invoking so the callback runs only once per play.
        onDone = null;
    }

    public bool IsPlaying()
    {
        Init();

        return isPlaying;
    }

    public void PlayVideo(string path, bool withFade = false, bool canSkip = true, System.Action onDone = null, bool unfade = true)
    {
        Init();
        skip.StartCooldown();
        this.onDone = onDone;
        this.canSkip = canSkip;
        this.withFade = withFade;
        this.unfade = unfade;

        rawImage.enabled = true;
        isPlaying = true;
        AudioManager.Instance.MuteMasterVolume(true);
        StartCoroutine(MobilePlayRoutine(path));
    }
}
