/*
 * Plays the horse's start clip through the shared Sound player when PlayStartSound is called.
 */
using UnityEngine;

public class HorseSound : Sound 
{
    public AudioClip startSound;

    public void PlayStartSound()
    {
        Play(startSound);
    }
}
