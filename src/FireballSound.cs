/*
 * Fireball audio: the fly sound runs during flight, and either ending, a platform hit or a fall to
 * lava, stops it before playing its own clip.
 */
using UnityEngine;

public class FireballSound : Sound
{
    public AudioClip flySound;
    public AudioClip explodeSound;
    public AudioClip fallToLavaSound;

    public void StartFlying()
    {
        StartPlayingSound(flySound);
    }

    public void CollideToPlatform()
    {
        StopPlayingSound();
        Play(explodeSound);
    }

    public void FallToLava()
    {
        StopPlayingSound();
        Play(fallToLavaSound);
    }
}
