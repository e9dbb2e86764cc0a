/*
 * Plays a splash animation and a random splash sound on demand; the boiler calls it each time
 * something goes into the pot.
 */
using UnityEngine;

public class BoilerSplash : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip[] splashSounds;

    private const string SPLASH_ANIMATOR_TRIGGER = "Splash";

    public void MakeSplash()
    {
        if (!gameObject.activeSelf)
        {
            // Activated first so that the animator can receive the trigger.
            gameObject.SetActive(true);
        }
        animator.SetTrigger(SPLASH_ANIMATOR_TRIGGER);
        audioSource.PlayOneShot(splashSounds[Random.Range(0, splashSounds.Length)]);
    }

    private void Deactivate()
    {
    }
}
