/*
 * On load, runs the base restore and then resets the AudioSource pitch to 1. Awake binds the
 * AudioSource on the same object.
 */
using UnityEngine;

public class AudioSourceStateSaver : DieWithGloryScript
{
    public AudioSource audioSource;
    

    public override void Awake()
    {
        base.Awake();
        audioSource = GetComponent<AudioSource>();
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
        audioSource.pitch = 1;
    }
}
