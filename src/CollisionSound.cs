/*
 * Plays one random clip on a 2D collision faster than velocityThreshold; when playerOnly is set,
 * only hits by SceneManager.viking count.
 */
using UnityEngine;

public class CollisionSound : MonoBehaviour {
    public float velocityThreshold;
    public bool playerOnly = false;
    [SerializeField]
    AudioSource audioSource;
    [SerializeField]
    AudioClip[] clips;

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.relativeVelocity.magnitude > velocityThreshold) {
            if (playerOnly && coll.gameObject != SceneManager.viking) {
                return;
            }
            // Integer Range excludes the maximum, so every index is valid.
            audioSource.PlayOneShot(clips[UnityEngine.Random.Range(0, clips.Length)]);
        }
    }
}
