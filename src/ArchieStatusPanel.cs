/*
 * Shows a panel for a failed story event. It opens through an Animator trigger, finds the matching
 * entry for the current level in the storyEventAvatars dialog data, and loads it into the avatar
 * view. Hide only sets the Close trigger, so the object stays active until CloseAnimationEvent
 * deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using Anima2D;
using System.Linq;

public class ArchieStatusPanel : MonoBehaviour
{
    public Animator animator;

    public Sprite doneSprite;
    public Sprite undoneSprite;

    public Image check;

    public StoryEventAvatar avatar;

    [Header("Sounds")]
    public AudioSource audioSource;

    public AudioClip iconSound;
    public float iconSoundVolume;
    public AudioClip checkSound;

    private const string OPEN_ANIMATOR_TRIGGER = "Open";
    private const string CLOSE_ANIMATOR_TRIGGER = "Close";

    private const float AUTO_HIDE_DELAY = 3f;

    private const string AVATARS_KEY = "storyEventAvatars";

    public void Show(StoryEventName failedEvent)
    {
        gameObject.SetActive(true);

        animator.SetTrigger(OPEN_ANIMATOR_TRIGGER);

        var avatarsDialog = DialogManager.GetDialog(AVATARS_KEY);

        var levelNode = avatarsDialog[LevelManager.Instance.CurrentLevel.ToString()];
        Debug.LogFormat("failedEvent.ToString() = {0}", failedEvent.ToString());
        Debug.LogFormat("levelNode = {0}", levelNode);

        // First throws if no event under the level has a text variant whose state equals the
        // failed event's name, so every event that can fail needs an entry here.
        var eventNode = levelNode.Children.First(node => node["texts"].Children.Any(variant => variant["state"].Value == failedEvent.ToString()));

        var eventIndex = levelNode.Children.ToList().IndexOf(eventNode);

        Debug.LogFormat("eventNode = {0}", eventNode);

        // Builds the path from the level and the event's position among the level's children, e.g.
        // level Tar and index 2 give common/storyEventAvatars/Tar/2.
        avatar.Load(eventNode, string.Format("common/{0}/{1}/{2}", AVATARS_KEY, LevelManager.Instance.CurrentLevel, eventIndex));
    }

    public void Hide()
    {
        animator.SetTrigger(CLOSE_ANIMATOR_TRIGGER);
    }

    private void PlayIconSoundAnimationEvent()
    {
        audioSource.PlayOneShot(iconSound, iconSoundVolume);
    }

    private void PlayCheckSoundAnimationEvent()
    {
        audioSource.PlayOneShot(checkSound);
    }

    private void CloseAnimationEvent()
    {
        gameObject.SetActive(false);
    }
}
