/*
 * Stops the animator while the partial pause is on, saving its speed, and restores that speed on
 * the first frame the pause is off.
 */
using UnityEngine;

public class FreezeAnimatorOnDialog : MonoBehaviour
{

	private bool freeze = false;
	private float savedSpeed;
	
	// Update is called once per frame
	void Update ()
	{
		if (TimeManager.partialPause.On && !freeze)
		{
			var animator = GetComponent<Animator>();
			savedSpeed = animator.speed;
			animator.speed = 0;

			freeze = true;
		}
		if (!TimeManager.partialPause.On && freeze)
		{
			var animator = GetComponent<Animator>();
			freeze = false;
			animator.speed = savedSpeed;
		}
	}
}
