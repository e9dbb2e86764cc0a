/*
 * Shows the backing Image only while a locking dialog is open or the game is paused, checking
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BackgroundFade : MonoBehaviour
{
    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void Update ()
    {
        image.enabled = DialogManager.NowInLockingDialog() || TimeManager.isPaused;
    }
}
