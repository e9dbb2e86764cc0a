/*
 * Swaps the button sprite between paused and unpaused, syncing once in Awake and then on every
 * TimeManager pause change until the button is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenuPauseButton : MonoBehaviour
{
    public Sprite whenPaused;
    public Sprite whenUnpaused;

    #region Private

    Image image;

    void UpdateImage(bool paused)
    {
        image.sprite = paused ? whenPaused : whenUnpaused;
    }

    #endregion

    void Awake()
    {
        image = GetComponent<Image>();

        TimeManager.onPauseChanged += UpdateImage;
        UpdateImage(TimeManager.isPaused);
    }

    protected void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into a destroyed component.
        TimeManager.onPauseChanged -= UpdateImage;
    }
}
