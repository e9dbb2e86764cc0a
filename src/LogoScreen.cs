/*
 * Shows a logo animation and hides it after duration seconds or on the first click, whichever
 * comes first, then runs the callback given to Show.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class LogoScreen : MonoBehaviour, IPointerClickHandler
{
    public float duration;

    [SerializeField]
    private Animation animation;

    private System.Action callback;

    public void Show(System.Action onDoneCallback)
    {
        gameObject.SetActive(true);
        animation.Play();
        callback = onDoneCallback;
        StartCoroutine(LogoRoutine());
    }

    public void Hide()
    {
        // Deactivating the object also stops LogoRoutine, so after a click the timer does not call
        // Hide again.
        gameObject.SetActive(false);
        if (callback != null)
            callback();
    }

    IEnumerator LogoRoutine()
    {
        yield return new WaitForSeconds(duration);

        Hide();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Hide();
    }
}
