/*
 * Wraps the pirate's fly-away, jump and cry clips in calls to the inherited Play method.
 */
using UnityEngine;



public class OctoPirateSounds : Sound
{
    [SerializeField]
    AudioClip flyAwaySound;
    [SerializeField]
    AudioClip jumpSound;
    [SerializeField]
    AudioClip crySound;

    public void PlayFlyAwaySound()
    {
        Play(flyAwaySound);
    }

    public void PlayCrySound()
    {
        Play(crySound);
    }

    void PlayJumpSoundAnimationEvent()
    {
        Play(jumpSound);
    }
}
