/*
 * NPC that loops from Start for its lifetime, playing a random idle clip and then waiting a random
 * 8 to 20 seconds.
 */
using System.Collections;
using UnityEngine;

public class Goat : ActivatableNPC {

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip[] idleSounds;

	public override void Start () {
        base.Start();
        StartCoroutine(IdleRoutine());
	}

    private IEnumerator IdleRoutine()
    {
        while (true)
        {
            // Int Range excludes its upper bound, so every picked clip index is valid.
            audioSource.PlayOneShot(idleSounds[UnityEngine.Random.Range(0, idleSounds.Length)]);
            yield return new WaitForSeconds(UnityEngine.Random.Range(8f, 20f));
        }
    }
}
