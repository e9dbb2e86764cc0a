/*
 * Defines the tasks an AIController runs. ChaseTask keeps steering the controller toward a moving
 * target until a game-time deadline, then ends the chase with a short weary pause. GoToPointTask
 * only carries its target and retry flag, from which AIController builds a move command.
 */
using System;
using UnityEngine;

public abstract class AITask
{
	public Action onCompleted;
	
	protected AITask()
	{
	}

	public virtual void OnFixedUpdate(AIController controller)
	{
	}
}

public class ChaseTask : AITask
{
	public GameObject target;
	public float until;

	public ChaseTask(GameObject target, float until, Action onCompleted)
	{
		this.target = target;
		this.until = until;
		this.onCompleted = onCompleted;
	}

	private void FinishChase(AIController controller)
	{
		controller.Complete(this);
		SceneManager.vikingControl.vikingAnimation.mood = VikingAnimation.Mood.Default;
		SceneManager.vikingControl.vikingAnimation.Weary = true;
		SceneManager.vikingSound.PlayWearySound();
		SceneManager.vikingControl.LockControlsBy(controller);
		// Controls stay locked for 3 seconds in total: the weary pose ends after 2 seconds, and
		// controls unlock one second after that.
		TimeManager.Wait(2).Then(() =>
		{
			SceneManager.vikingControl.vikingAnimation.Weary = false;
		}).Then(() => TimeManager.Wait(1)).Then(() =>
		{
			SceneManager.vikingControl.UnlockControls(controller);
		}).Done();
	}

	public override void OnFixedUpdate(AIController controller)
	{
		if (TimeManager.GameTime() > until)
		{
			FinishChase(controller);
			return;
		}

		SceneManager.vikingControl.vikingAnimation.mood = VikingAnimation.Mood.Attack;

		// A new command every step follows the target's current position, and Character hands it
		// to MoveToTarget because it differs from the one in use.
		controller.moveCommand = new MoveToPositionCommand(target.transform.position, TimeManager.GameTime());
	}
}

public class GoToPointTask : AITask
{
	public GameObject target;
	public bool forced;

	public GoToPointTask(GameObject target, Action onCompleted, bool forced)
	{
		this.target = target;
		this.onCompleted = onCompleted;
		this.forced = forced;
	}
}
