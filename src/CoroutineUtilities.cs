/*
 * Coroutine helper that waits a delay measured in real time, so it keeps counting while
 * Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtilities {
	public static IEnumerator WaitForRealTime(float delay)
	{
		while(true)
		{
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}
}
