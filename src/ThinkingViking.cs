/*
 * For a locking thought, sets the static isThinking flag and turns on partial pause owned by this
 * object; ending clears both, and reset clears the flag.
 */
using UnityEngine;

[RequireComponent (typeof(Facing))]
public class ThinkingViking : ThinkingCharacter
{
	public static bool isThinking = false;

	protected override void StartThinking (bool locking)
	{
		base.StartThinking(locking);
	
		if (locking)
		{
			isThinking = true;
			TimeManager.partialPause.SetOnBy(this);
		}
	}

	protected override void EndThinking ()
	{
		base.EndThinking();
		isThinking = false;

		// Runs on every end, locking or not.
		TimeManager.partialPause.SetOffBy(this);
	}


	protected override void Reset ()
	{
		base.Reset();
		
		isThinking = false;
	}
}
