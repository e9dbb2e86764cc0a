/*
 * Full-screen picture sequence. Show locks the viking controls, waits a second, fades the
 * background in over 1 s, plays the sound and fades the picture in over 3 s. A click outside a
 * transition starts Hide, which fades both out in reverse order, deactivates the panel, drops the
 * sprite, unlocks the controls and runs the stored callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PurchasePicturePanel : MonoBehaviour, IPointerClickHandler
{
    public Image backgorund;
    public Image picture;

    public AudioSource audioSource;

    bool isInTransition;

    System.Action callback;

    const string PICTURE_PATH = "UI/Pictures/purchase_picture";

    [ContextMenu("Show")]
    public void Show(System.Action doneCallback = null)
    {
        callback = doneCallback;

        gameObject.SetActive(true);
        picture.sprite = Resources.Load<Sprite>(PICTURE_PATH);
        StartCoroutine(ShowRoutine());
    }

    IEnumerator ShowRoutine()
    {
        isInTransition = true;
        SceneManager.vikingControl.LockControlsBy(this);
        // This wait uses scaled time, unlike the fades, which use unscaled time.
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(FadeImageTo(backgorund, 0, 1f, 1f));
        audioSource.Play();
        yield return StartCoroutine(FadeImageTo(picture, 0, 1f, 3f));
        isInTransition = false;
    }

    IEnumerator FadeImageTo(Image image, float fromAlpha, float toAlpha, float duration)
    {
        float fadeProgress = 0;

        // Progress grows by unscaled frame time over duration, so a 3 s fade at 60 fps takes about
        // 180 steps; Lerp clamps its factor, so the last step past 1 still lands exactly on
        // toAlpha.
        while (fadeProgress <= 1)
        {
            fadeProgress += Time.unscaledDeltaTime / duration;
            image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(fromAlpha, toAlpha, fadeProgress));
            yield return new WaitForEndOfFrame();
        }
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        StartCoroutine(HideRoutine());
    }

    IEnumerator HideRoutine()
    {
        isInTransition = true;
        yield return StartCoroutine(FadeImageTo(picture, 1f, 0f, 3f));
        yield return StartCoroutine(FadeImageTo(backgorund, 1f, 0f, 1f));
        isInTransition = false;

        gameObject.SetActive(false);
        picture.sprite = null;

        SceneManager.vikingControl.UnlockControls(this);

        if (callback != null)
        {
            callback();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks during a fade are ignored, so Hide cannot start twice or cut into the fade-in.
        if (!isInTransition)
        {
            Hide();
        }
    }
}
