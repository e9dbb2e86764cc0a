/*
 * Dragon audio: sleep and idle use StartPlayingSound, while waking and death first stop the sound
 * StartPlayingSound began and then Play their own clip.
 */
using UnityEngine;

public class DragonSound : Sound
{
    public AudioClip sleepSound;
    public AudioClip wakeUpSound;
    public AudioClip idleSound;
    public AudioClip deathSound;

    public void PlayWakingSound()
    {
        StopPlayingSound();
        Play(wakeUpSound); 
    }

    public void StartPlayingIdleSound()
    {
        StartPlayingSound(idleSound);
    }

    public void StartPlayingSleepSound()
    {
        StartPlayingSound(sleepSound);
    }

    public void PlayDeathSound()
    {
        StopPlayingSound();
        Play(deathSound);
    }
}
