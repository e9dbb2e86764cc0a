/*
 * Walks a character horizontally to a command's target x. Use stores the command and its
 * direction. On each physics step, FixedUpdate pushes through Move while the mode allows it and
 * the speedometer reports no wall. The move finishes within 0.2 of the target and fails otherwise.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
[RequireComponent(typeof(Speedometer))]
[RequireComponent(typeof(Move))]

public class MoveToTarget : Ability
{
    private Vector2 calculatedMoveDirection;
    private MoveToPositionCommand currentCommand;

    private Move moveAbility;
    private Speedometer speedometer;

    public override void Awake() {
        base.Awake();
        moveAbility = GetComponent<Move>();
        speedometer = GetComponent<Speedometer>();
    }

	public void Use(MoveToPositionCommand moveCommand)
	{
		// A command without a target is ignored, and any current command is kept.
		if (moveCommand.targetPosition.HasValue)
		{
			currentCommand = moveCommand;
			// Only x counts: moving from x 2 to target 5 gives (1, 0), and at the same x the
			// direction is zero.
			calculatedMoveDirection = new Vector2(currentCommand.targetPosition.Value.x - transform.position.x, 0).normalized;
		}
	}

	public bool IsUsingCommand(MoveCommand command)
	{
		return currentCommand == command;
	}

	public bool IsWorking()
	{
		return currentCommand != null;
	}
	
    void FixedUpdate () {
		if (IsWorking() && currentCommand.targetPosition.HasValue)
		{
			if (CanUseAbility() && !speedometer.IsWalkingToWall(currentCommand.commandLastTime))
			{
				moveAbility.Use(calculatedMoveDirection.x);

				if (Mathf.Abs(transform.position.x - currentCommand.targetPosition.Value.x) < 0.2f)
				{
					// Callbacks run before ResetAbility, so anything they set here through Use is
					// cleared right after.
					currentCommand.onMoveCompleted?.Invoke();
					ResetAbility();
				}
			}
			else
			{
				currentCommand.onMoveFailed?.Invoke();
				ResetAbility();
			}
		}
	}
	
	private bool CanUseAbility()
	{
		CharacterMovingMode mode = GetComponent<CharacterMode>().MovingMode();
		return (mode == CharacterMovingMode.Ground || mode == CharacterMovingMode.JumpingMushrooms) && !TimeManager.partialPause.On;
	}

	private bool IsWalkingToWall()
	{
		return !speedometer.Moving();
	}
	
	public void ResetAbility()
	{
		calculatedMoveDirection = Vector2.zero;
		currentCommand = null;
	}

	public void ResetAbilityAndStop()
	{
		ResetAbility();
		moveAbility.Stop();
	}
}
