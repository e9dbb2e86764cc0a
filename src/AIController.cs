/*
 * Lets scripted tasks take over a Character from its current controller and hand it back
 * afterwards. GetControl stores the previous controller, locks it and installs this one, and
 * Complete or Fail hand control back through ReturnControl. FixedUpdate runs the active task each
 * physics step. Movement itself is requested by writing moveCommand, which Character.FixedUpdate
 * consumes.
 */
using System;
using RSG;
using UnityEngine;

public class AIController : CharacterController
{
    private const float DISTANCE_TO_STOP = 0.2f;

    public AITask task;
    
    private Character character;
    private CharacterController previousController;

    public override void Awake()
    {
        base.Awake();
        character = GetComponent<Character>();
        // If nothing controls the character yet, this becomes its controller with no previous one,
        // so ReturnControl later does nothing.
        if (character.Controller == null)
        {
            character.Controller = this;
        }
    }

    /// <summary>
    /// A forced task rebuilds the command on failure and writes it to moveCommand, so Character
    /// picks up the fresh command on its next physics step and retries toward the same target.
    /// </summary>
    private MoveToPositionCommand CreateMoveCommand(GoToPointTask task)
    {
        return new MoveToPositionCommand(task.target.transform.position, TimeManager.GameTime(),
            onCompleted: () =>
            {
                moveCommand = null;
                Complete(task);
            },
            onFailed: () =>
            {
                if (task.forced)
                {
                    Debug.Log("AI move retry");
                    moveCommand =CreateMoveCommand(task);
                }
                else
                {
                    Fail(task);
                }
            }
        );
    }
    
    public void AutoMoveTo(GameObject target, Action onCompleted = null, bool forced = false)
    {
        GoToPointTask moveTask = new GoToPointTask(target, onCompleted, forced);
        task = moveTask;
        GetControl();
        moveCommand = CreateMoveCommand(moveTask);
    }

    public void Chase(GameObject target, float duration)
    {
        GetControl();
        SceneManager.vikingSound.PlayChallengeSound();
        task = new ChaseTask(target, TimeManager.GameTime() + duration, null);
    }

    void FixedUpdate()
    {
        if (task != null)
        {
            task.OnFixedUpdate(this);
        }
    }

    public void Complete(AITask task)
    {
        // The task is cleared before its callback runs, so a callback that starts a new task is
        // not overwritten.
        this.task = null;
        ReturnControl();
        
        task.onCompleted?.Invoke();
    }

    public void Fail(AITask task)
    {
        ReturnControl();
    }
    
    public void GetControl()
    {
        // Returning early when already in control keeps previousController from being overwritten
        // with this controller.
        if (character.Controller == this)
        {
            return;
        }
        
        previousController = character.Controller;
        previousController.LockControlsBy(this);
        character.Controller = this;
    }

    public void ReturnControl()
    {
        if (character.Controller != this || previousController == null)
        {
            return;
        }
        
        previousController.UnlockControls(this);
        character.Controller = previousController;
    }
}
