/*
 * Debug helper: pressing H pauses the PopDown object found in the scene, then plays this object's
 * AudioSource after three end-of-frame waits.
 */
using UnityEngine;
using System.Collections;

public class TestAudioSource : MonoBehaviour
{
    public void Update ()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            FindObjectOfType<PopDown>().Pause();
            StartCoroutine(DelayedPlay());
		    // This is logged before the delayed Play, so it reports the state from before the
		    // replay.
		    Debug.LogFormat("isPlaying = {0}", GetComponent<AudioSource>().isPlaying);
        }
    }	

	private IEnumerator DelayedPlay()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
        GetComponent<AudioSource>().Play();
	}
}
