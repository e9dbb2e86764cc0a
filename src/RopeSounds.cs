/*
 * Plays a random swing clip each time soundChain reports a sign change in its horizontal velocity.
 * It subscribes in OnEnable and unsubscribes in OnDisable, so a disabled object stays silent.
 */
using UnityEngine;
using System;

public class RopeSounds : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip[] swingSounds;
    [SerializeField]
    private RopeChain soundChain;

    float VELOCITY_THRESH = 0.02f;


    void OnEnable()
    {
        if (soundChain != null)
        {
            soundChain.OnChainVelocityDirChanged += PlaySwingSound;
        }
    }

    void OnDisable()
    {
        if (soundChain != null)
        {
            soundChain.OnChainVelocityDirChanged -= PlaySwingSound;
        }
    }

    private void PlaySwingSound(float velocity)
    {
        // Skips flips where the new velocity's magnitude is at most 0.02, such as jitter near
        // rest.
        if (audioSource != null && Mathf.Abs(velocity) > VELOCITY_THRESH)
        {
            audioSource.PlayOneShot(swingSounds[UnityEngine.Random.Range(0, swingSounds.Length)]);
        }
    }
}
