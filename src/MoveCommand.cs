/*
 * Defines the movement requests a controller can issue: a raw direction, or a target position with
 * callbacks for completion and failure plus a time stamp passed to the speedometer's wall check.
 */
using System;
using UnityEngine;

public class MoveCommand
{
}

public class MoveToDirectionCommand : MoveCommand
{
	public Vector2 moveDirection = Vector2.zero;
}

public class MoveToPositionCommand : MoveCommand
{
	public Vector2? targetPosition;
	public Action onMoveCompleted;
	public Action onMoveFailed;
	public float commandLastTime;

	public MoveToPositionCommand(Vector2? target, float commandTime = float.NegativeInfinity, Action onCompleted = null, Action onFailed = null)
	{
		targetPosition = target;
		onMoveCompleted = onCompleted;
		onMoveFailed = onFailed;
		commandLastTime = commandTime;
	}
}
