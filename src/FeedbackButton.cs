/*
 * Opens the configured url when pressed, and every frame hides and disables the button while a
 * locking dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedbackButton : MonoBehaviour
{
    public string url;

    Image image;
    Button button;
    
    public void Feedback()
    {
		UnityEngine.Debug.LogFormat("Leaving feedback...");
        Application.OpenURL(url);
    }

    void Awake()
    {
        image = GetComponent<Image>();
        button = GetComponent<Button>();
    }

    void Update()
    {
        image.enabled = button.enabled  = !DialogManager.NowInLockingDialog();
    }
}
