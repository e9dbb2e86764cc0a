/*
 * Decides the viking's movement mode from global scene state rather than from this object's own
 * components.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace

public class VikingMovingMode : CharacterMode
{
	/// <summary>
	/// Checks run in priority order and the first match wins. For example, a dead viking on a
	/// ladder still reports Ladder, and a flying one reports MovingPlatform. Reviving gives None,
	/// so Move and MoveToTarget refuse to move.
	/// </summary>
	public override CharacterMovingMode MovingMode()
	{
		if (DialogManager.NowInLockingDialog())
		{
			return CharacterMovingMode.Dialog;
		}

		if (SceneManager.ladderControl.onLadder)
		{
			return CharacterMovingMode.Ladder;
		}
		
		if (SceneManager.ropeControl.onRope || SceneManager.simpleRopeControl.onRope)
		{
			return CharacterMovingMode.Rope;
		}

		if (SceneManager.viking.GetComponent<MountAbility>().mount != null)
		{
			return CharacterMovingMode.Mount;
		}

		if (SceneManager.viking.GetComponent<Character>().state.isFlying)
		{
			return CharacterMovingMode.MovingPlatform;
		}

		if (ThinkingViking.isThinking)
		{
			return CharacterMovingMode.Thinking;
		}
		
		if (!SceneManager.vikingDeath.alive)
		{
			return CharacterMovingMode.Dead;
		}
		
		if (SceneManager.viking.GetComponent<JumpMushroomsControl>().IsOnMushrooms)
		{
			return CharacterMovingMode.JumpingMushrooms;
		}

		if (SceneManager.viking.GetComponent<VikingRevival>().IsReviving)
		{
			return CharacterMovingMode.None;
		}

		return CharacterMovingMode.Ground;
	}
}
