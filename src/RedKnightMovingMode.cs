/*
 * Reports the red knight's mode by priority: a locking dialog, then death, then ground contact.
 * Otherwise it returns None, which Move and MoveToTarget treat as unable to move.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace

public class RedKnightMovingMode : CharacterMode
{
	private RedKnight redKnightScript;
	
	private void Awake()
	{
		redKnightScript = GetComponent<RedKnight>();
	}
	
	public override CharacterMovingMode MovingMode()
	{
		if (DialogManager.NowInLockingDialog())
		{
			return CharacterMovingMode.Dialog;
		}
		
		if (redKnightScript.dead)
		{
			return CharacterMovingMode.Dead;
		}
		
		if (redKnightScript.groundCheckDown.collided)
		{
			return CharacterMovingMode.Ground;
		}
		
		return CharacterMovingMode.None;
	}
}
