/*
 * Plays a burst of reflection effects: after each wait of timeIntervalBetween seconds it fires the
 * animator trigger and a random clip, repeating numberOfExplosions times, so the defaults give
 * five hits over 2.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class ForceFieldReflection : DieWithGloryScript
{
    public AudioSource audioSource;
    public AudioClip[] effectSouds;
    public Animator animator;

    private const string SHOT_ANIMATION_TRIGGER = "Reflect";

    public float timeIntervalBetween = 0.5f;
    public int numberOfExplosions = 5;

    [ContextMenu("Play effect")]
    public void StartPlayEffect()
    {
        StartCoroutine(EffectRotine());
    }

    IEnumerator EffectRotine()
    {
        for (int i = 0; i < numberOfExplosions; i++)
        {
            yield return new WaitForSeconds(timeIntervalBetween);
            animator.SetTrigger(SHOT_ANIMATION_TRIGGER);
            audioSource.PlayOneShot(effectSouds[Random.Range(0, effectSouds.Length)]);
        }
    }
}
