/*
 * Drives a character's abilities from whichever CharacterController is currently installed. Update
 * feeds the animator and step sounds. FixedUpdate turns the controller's wantRun, moveCommand and
 * wantJump into calls on Move, MoveToTarget and VikingJump, and enables AntiSlope only when no
 * move command is pending. The isFlying flag is the only saved state.
 */
using System;
using UnityEngine;

// ReSharper disable once CheckNamespace

public class Character : DieWithGloryScript {

	#region serialization

	[Serializable]
	public class State : ScriptState
	{
		public bool isFlying;
	}

	public State state = new State();

	public override ScriptState SaveToState()
	{
		return state;
	}

    protected override void LoadFromState(ScriptState scriptState)
    {
		state = scriptState as State;
    }
    #endregion

    [HideInInspector]
	public VikingJump jump;
	
	[HideInInspector]
	public Move move;
	
	[HideInInspector]
	public AntiSlope antiSlope;

	[HideInInspector]
	public ActivateObject activateObject;

	[HideInInspector]
	public MountAbility mountAbility;

	[HideInInspector]
	public MoveToTarget moveToTarget;

	private Animator animator;
	private CharacterController controller;

	public CharacterController Controller {
		get => controller;
		set
		{
			// The outgoing controller has its controls reset before the new one replaces it.
			if (controller != null)
			{
				controller.ResetControls();
			}

			controller = value;
		}
    }
	
	private const string FLYING_ANIMATOR_BOOL = "Flying";
	
	public override void Awake()
	{
		base.Awake();
		
		jump = GetComponent<VikingJump>();
		move = GetComponent<Move>();
		antiSlope = GetComponent<AntiSlope>();
		activateObject = GetComponent<ActivateObject>();
		mountAbility = GetComponent<MountAbility>();
		moveToTarget = GetComponent<MoveToTarget>();

		animator = GetComponent<Animator>();

		if (jump == null || move == null || antiSlope == null || activateObject == null || mountAbility == null || moveToTarget == null || animator == null)
		{
			Debug.LogError("Missing character components!");   
		}
	}

	private void Update()
	{
		animator.SetBool(FLYING_ANIMATOR_BOOL, state.isFlying);

		if (!state.isFlying)
		{
			if (IsGoingToMove() && SceneManager.vikingDeath.alive)
			{
				animator.SetFloat("Speed", 4);
			}
			else
			{
				animator.SetFloat("Speed", 0);
			}
			
			animator.SetFloat("vSpeed", GetComponent<Rigidbody2D>().velocity.y);
			animator.SetBool("Ground", SceneManager.vikingGroundCheck.down.Collided());
		}
		else
		{
			animator.SetFloat("Speed", 0);
			animator.SetBool("Ground", true);			
		}
		
		// Step sounds need the character grounded, moving, alive, not flying and not invisible;
		// otherwise they stop.
		if (!state.isFlying && IsGoingToMove() && SceneManager.vikingDeath.alive && !LevelManager.ContainsFact(Fact.SigurdInvisible) && SceneManager.vikingGroundCheck.down.Collided())
		{
			SceneManager.vikingSound.StartStepSounds();
		}
		else
		{
			SceneManager.vikingSound.StopStepSounds();
		}
		
	}

	private void FixedUpdate() {
		if (controller == null)
		{
			return;
		}

		move.Run(controller.wantRun);
		
		if (IsGoingToMove())
		{
			if (controller.moveCommand is MoveToPositionCommand)
			{
				// A position command is handed to MoveToTarget only when it is new or MoveToTarget
				// has gone idle. This keeps the Stop handlers below from being added again on
				// every step for a command already in use.
				if (!moveToTarget.IsUsingCommand(controller.moveCommand) || !moveToTarget.IsWorking())
				{
					var command = (MoveToPositionCommand) controller.moveCommand;
					// Because they are added with +=, these handlers run after any callbacks given
					// to the command's constructor.
					command.onMoveCompleted += () => {
						move.Stop();
					};
					command.onMoveFailed += () => {
						move.Stop();
					};
					moveToTarget.Use(command);
				}
			}
			else if (controller.moveCommand is MoveToDirectionCommand)
			{
				var command = (MoveToDirectionCommand) controller.moveCommand;
				// Direction inputs at or below 0.2 in x count as no input and stop the character.
				if (Math.Abs(command.moveDirection.x) > 0.2f)
				{
					move.Use(command.moveDirection.x);
				}
				else
				{
					move.Stop();	
				}
			}
		}
		else
		{
			// With no command, or during a partial pause, any unfinished target move is dropped
			// and the character is halted.
			if (moveToTarget.IsWorking())
			{
				moveToTarget.ResetAbilityAndStop();
			}
		}
		
		if (!TimeManager.partialPause.On)
		{
			// A jump request made during a partial pause is kept and performed once the pause
			// ends.
			if (controller.wantJump)
			{
				controller.wantJump = false;
				jump.Use();
			}
		}


		antiSlope.active = controller.moveCommand == null;
	}

	private bool IsGoingToMove()
	{
		return controller != null && controller.moveCommand != null && !TimeManager.partialPause.On;
	}
}
