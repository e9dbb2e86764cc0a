/*
 * Every frame, mutes the AudioSource on this or a parent object exactly while all child conditions
 * are satisfied; with no conditions, it stays muted.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

public class Mute : MonoBehaviour
{
    private AudioSource audioSource;
    private List<Condition> conditions;

    void Awake() {
        audioSource = GetComponentInParent<AudioSource>();
        conditions = this.GetComponentsInMyChildren<Condition>();
    }

    void Update() {
        this.audioSource.mute = conditions.All(c => c.Satisfied());
    }
}
