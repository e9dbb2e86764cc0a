/*
 * Animates one status-panel icon: a status image and a checkmark image, faded through
 * CanvasRenderer alpha and scaled. Show restarts a coroutine that fades the icon in from 0 while
 * it shrinks from 1.3 to 1 over 0.25 s. The checkmark then either fades in at the same time or
 * appears after a delay with a sound and the same pop. Hide fades both out. Each entry point calls
 * StopAllCoroutines first, so the latest call wins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StatusPanelIcon : MonoBehaviour
{
    private const float ICON_ANIM_TIME = 0.25f;
    private const float CHECKMARK_ANIM_TIME = 0.50f;
    /// <summary>
    /// The checkmark pops 1.25 s after Show, or 1.25 + 0.75 = 2 s when addDelay is set.
    /// </summary>
    private const float CHECK_MARK_DELAY = 1.25f;
    private const float CHECK_MARK_ADD_DELAY = 0.75f;

    [SerializeField]
    private Image statusIcon;
    [SerializeField]
    private Image checkmarkIcon;

    [SerializeField]
    private CanvasRenderer statusIconRenderer;
    [SerializeField]
    private CanvasRenderer checkmarkIconRenderer;
	[SerializeField] private AudioSource audioSource;
	[SerializeField] private AudioClip checkSound;
	[SerializeField] [Header("Sounds")] private float volume = 1;

	readonly Vector3 SCALE_ANIM = new Vector3(1.3f, 1.3f, 1.3f);

    public void SetIconSprite(Sprite sprite)
    {
        statusIcon.sprite = sprite;
    }

    public void SetCheckmarkSprite(Sprite sprite)
    {
        checkmarkIcon.sprite = sprite;
    }

    public void Show(bool showCheckmark, bool animateCheckmark, bool addDelay = false)
    {
	    StopAllCoroutines();
        StartCoroutine(ShowRoutine(showCheckmark, animateCheckmark, addDelay));
    }

    private IEnumerator ShowRoutine(bool showCheckmark, bool animateCheckmark, bool addDelay = false)
    {
        // Alpha is zeroed even when the checkmark is shown, so it stays invisible until its fade
        // starts.
        checkmarkIconRenderer.gameObject.SetActive(showCheckmark);
        checkmarkIconRenderer.SetAlpha(0);

        statusIconRenderer.SetAlpha(0);

        StartCoroutine(AlphaAnimationRoutine(statusIconRenderer, 0, 1, ICON_ANIM_TIME));

        StartCoroutine(ScaleAnimationRoutine(statusIconRenderer.transform, SCALE_ANIM, Vector3.one, ICON_ANIM_TIME));

        if (animateCheckmark)
        {
            yield return new WaitForSeconds(CHECK_MARK_DELAY);

            if (addDelay)
            {
                yield return new WaitForSeconds(CHECK_MARK_ADD_DELAY);
            }
			audioSource.PlayOneShot(checkSound, volume);
            StartCoroutine(AlphaAnimationRoutine(checkmarkIconRenderer, 0, 1, ICON_ANIM_TIME));

            StartCoroutine(ScaleAnimationRoutine(checkmarkIconRenderer.transform, SCALE_ANIM, Vector3.one, ICON_ANIM_TIME));
        }
        else
        {
            // A checkmark without animation fades in with the icon, with no sound and no scale
            // pop.
            StartCoroutine(AlphaAnimationRoutine(checkmarkIconRenderer, 0, 1, ICON_ANIM_TIME));
        }
        yield return new WaitForSeconds(ICON_ANIM_TIME);
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        // This also stops the fade and scale routines started by ShowRoutine, because they run on
        // this behaviour.
        StopAllCoroutines();
        StartCoroutine(HideRoutine());
    }

    IEnumerator HideRoutine()
    {
        // Fades start from 1 whatever the current alpha, so an icon that is partly faded in jumps
        // to full first.
        StartCoroutine(AlphaAnimationRoutine(statusIconRenderer, 1, 0, ICON_ANIM_TIME));
        StartCoroutine(AlphaAnimationRoutine(checkmarkIconRenderer, 1, 0, ICON_ANIM_TIME));

        yield return null;
    }

    private IEnumerator ScaleAnimationRoutine(Transform transform, Vector3 startScale, Vector3 endScale, float timer)
    {
        float progress = 0f;
        // Lerps once per frame while progress <= timer, then sets the end value exactly, because
        // the last step can fall short of it. Time.deltaTime is scaled, so the animation stalls
        // while the time scale is 0.
        while (progress <= timer)
        {
            transform.localScale = Vector3.Lerp(startScale, endScale, progress / timer);

            progress += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        transform.localScale = endScale;
    }

    private IEnumerator AlphaAnimationRoutine(CanvasRenderer cr, float startAplha, float endAplha, float timer)
    {
        float progress = 0f;
        while(progress <= timer)
        {
            cr.SetAlpha(Mathf.Lerp(startAplha, endAplha, progress / timer));
            progress += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
        cr.SetAlpha(endAplha);
    }
}
