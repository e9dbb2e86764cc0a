/*
 * Offers a jump that is available only while the viking is on the ground. Executing walks him to
 * jumpPoint, locks his controls and jumps. When the viking's ground check reports a downward
 * collision, his controls are unlocked and executing is cleared.
 */
using UnityEngine;

public class JumpToMushroomRoot : ActivatableAction 
{
	public StayPoint jumpPoint;

	bool executing = false;
	bool onGround = true;

	void Start()
	{
		SceneManager.viking.GetComponent<CollisionListener> ().onCollisionEnter += obj =>
		{
			// Landing on any ground-tagged object other than this one makes the action available
			// again, but only when no jump is executing.
			if(!executing && obj.gameObject.CompareTag(Tags.ground) && obj.gameObject != gameObject)
			{
				onGround = true;
			}
		};
		SceneManager.vikingGroundCheck.down.OnCollidedChanged += OnVikingDownCollided;
	}

	private void OnVikingDownCollided(bool collided)
	{
		if (collided)
		{
			SceneManager.vikingControl.UnlockControls(this);

			executing = false;
		}
	}

	protected override void ExecuteAction()
	{
		base.ExecuteAction();

		executing = true;

		onGround = false;

		jumpPoint.WalkByAI (() =>
			{
				SceneManager.vikingControl.LockControlsBy(this);
				SceneManager.viking.GetComponent<VikingJump> ().Use ();
			}
		);
	}

	public override bool IsActionEnabledForInteraction ()
	{
		return onGround;
	}
}
