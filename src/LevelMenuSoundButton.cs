/*
 * Shows the muted or unmuted sprite for the master mute, syncing once in Awake and then on every
 * AudioManager mute change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenuSoundButton : MonoBehaviour
{
    public Sprite whenMuted;
    public Sprite whenUnmuted;

    #region Private

    Image image;


    void UpdateImage(bool muted)
    {
        image.sprite = muted ? whenMuted : whenUnmuted;
    }
    
    #endregion

    void Awake()
    {
        image = GetComponent<Image>();
        
        AudioManager.Instance.onMasterMuteChanged += UpdateImage;
        UpdateImage(AudioManager.Instance.IsMasterMuted());
    }

    protected void OnDestroy()
    {
        // AudioManager may already be gone when this is destroyed, and unsubscribing is skipped in
        // that case.
        if(AudioManager.Instance != null)
        {
            AudioManager.Instance.onMasterMuteChanged -= UpdateImage;
        }
    }
}
