/*
 * Forwards a thought-cloud show request to the viking sound component registered on SceneManager.
 */
using UnityEngine;

public class VikingThoughtCloud : MonoBehaviour {

	public void PlayThinkCloudShowSound()
		{
			SceneManager.vikingSound.PlayThinkCloudShowSound();
		}
	}
