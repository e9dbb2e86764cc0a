/*
 * Shows a FallingPlace that enters this trigger for one second, then hides it again.
 */
using UnityEngine;
using System.Collections;
using Prime;

public class ShowFallingObject : MonoBehaviour
{
	public void OnTriggerEnter2D(Collider2D col)
	{
		var fall = col.GetComponent<FallingPlace>();

		if (fall != null)
		{
			// The coroutine runs on LevelManager.Instance, so it keeps going even if this object
			// is disabled.
			LevelManager.Instance.StartCoroutine(ShowFall(1f, fall));
		}
	}

	IEnumerator ShowFall(float delay, FallingPlace fallingPlace)
	{
		fallingPlace.Show();
		yield return new WaitForSeconds(delay);
		fallingPlace.Hide();
	}
}
