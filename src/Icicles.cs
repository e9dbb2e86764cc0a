/*
 * Models icicles that stay dangerous until the horn is used. Activation sets IciclesGoingToFall
 * and plays the horn animation. The animation's middle callback clears dangerous and calls
 * DropIcicles, which triggers the fall and sets IciclesHasFallen. A state loaded as not dangerous
 * replays the fall trigger so the icicles appear fallen.
 */
using System;
using UnityEngine;

public class Icicles : ActivatableNPC
{
	private string FALL_ANIMATOR_TRIGGER = "Fall";
	public IciclesState state = new IciclesState();
	private Animator animator;

	[System.Serializable]
	public class IciclesState : ScriptState
	{
		public bool dangerous = true;
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		state = scriptState as IciclesState;

		if (!state.dangerous) {
			animator.SetTrigger (FALL_ANIMATOR_TRIGGER);
		}
	}

	public override ScriptState SaveToState()
	{
		return state;
	}

	public override void Awake()
	{
		base.Awake ();
		// The animator is looked up on this object or its parents, which the fall trigger needs.
		animator = GetComponentInParent<Animator> ();
	}

	protected override ActivationResult ActivateInternal()
	{
		if (state.dangerous) {
			LevelManager.SetFact (Fact.IciclesGoingToFall, true);
			// Uses the horn item for the animation; the last callback deselects it and selects a
			// weapon.
			SceneManager.inventory.HandleAnimationItems (false, new [] { ItemName.HORN });
			StartCoroutine (
				ShowActivity (
					null,
					null,
					ItemName.HORN,
					() =>
					{
						state.dangerous = false;
						DropIcicles();
					},
                    ()=> {
                        SceneManager.inventory.DeselectAnimationItems ();
                        SceneManager.inventory.SelectAnyWeapon ();
                    }
				)
			);

			return ActivationResult.Successful;
		}
		return ActivationResult.Failed;
	}
		
	public void DropIcicles()
	{
		animator.SetTrigger (FALL_ANIMATOR_TRIGGER);
		LevelManager.SetFact(Fact.IciclesHasFallen, true);
	}

	public void KillKnight ()
	{
		// Kills the first RedKnight found in the scene, with the reason "Rocks".
		FindObjectOfType<RedKnight> ().Die ("Rocks");
		Debug.Log ("KillKnight");
	}
}
