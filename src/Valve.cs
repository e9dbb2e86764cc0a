/*
 * Shows or hides a valve and animates it opening or closing, playing a random sound only when it
 * opens.
 */
using System;
using UnityEngine;

public class Valve : DieWithGloryScript
{
    public AudioSource audioSource;
    public AudioClip[] openSounds;
    public Animator animator;

    private const string OPEN_ANIMATOR_BOOL = "Open";

    public void SetVisble(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public virtual void Open(bool open)
    {
        animator.SetBool(OPEN_ANIMATOR_BOOL, open);
        if (open)
        {
            audioSource.PlayOneShot(openSounds[UnityEngine.Random.Range(0, openSounds.Length)]);
        }
    }
}
