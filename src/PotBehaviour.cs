/*
 * Makes a pot swing each time the target enters triggerRect, and fall once enough swings have
 * happened. Update polls the target position and calls Swing only on the outside-to-inside
 * transition. Falling makes the rigidbody dynamic and stops the animator, and only that fallen
 * flag is saved. Separately, collisions reported by physicsTrigger play a hit sound when they are
 * hard enough.
 */
using UnityEngine;
using Prime;

public class PotBehaviour : DieWithGloryScript
{
	#region State class
	[System.Serializable]
	private class State: ScriptState
	{
		public bool isFalled;
	}
	#endregion

	private const string SWING_ANIMATOR_TRIGGER = "Swing";
	
	public Animator animator;
	public Rigidbody2D rigidbody;
	public RectBehaviour triggerRect;
	public PhysicsActions2D physicsTrigger;
	public GameObject target;
	
	public AudioSource audioSource;
	public AudioClip hitSound;
	public AudioClip swingSound;
	
	private int swingsCount;
	private bool isFalled;
	private bool targetInside;
	
	private const int SWINGS_TO_FALL = 9;
	private const float HIT_THRESH = 10f;
	
	private void OnEnable()
	{
		physicsTrigger.onCollisionEnter2D += OnPotCollision;
	}

	private void OnDisable()
	{
		physicsTrigger.onCollisionEnter2D -= OnPotCollision;
	}
	
	private void Swing()
	{
		if (!isFalled && !LevelManager.ContainsFact(Fact.TalkWithGreenKnight))
		{
			// swingsCount is checked before it is incremented, so entries one to nine swing and
			// the tenth drops the pot. After that, isFalled stops everything.
			if (swingsCount >= SWINGS_TO_FALL)
			{
				SetFallDown(true);
			}
			else
			{
				audioSource.PlayOneShot(swingSound);
				animator.SetTrigger(SWING_ANIMATOR_TRIGGER);
			}
			
			swingsCount++;
		}
	}
	
	private void SetFallDown(bool fallDawn)
	{
		isFalled = fallDawn;
		rigidbody.isKinematic = !fallDawn;
		animator.enabled = !fallDawn;
	}
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		var state = scriptState as State;
		if (state != null)
		{
			SetFallDown(state.isFalled);
		}
	}
	
	public override ScriptState SaveToState()
	{
		return new State()
		{
			isFalled = isFalled
		};
	}

	private void Update()
	{
		CheckTarget();
	}
	
	private void CheckTarget()
	{
		if(triggerRect.AreaContains(target.transform.position))
		{
			if(!targetInside)
			{
				targetInside = true;
				OnRectEnter();
			}
		}
		else
		{
			// Clearing the flag on exit lets the next entry count as a new swing.
			targetInside = false;
		}
	}

	private void OnRectEnter()
	{
		Swing();
	}
	
	private void OnPotCollision(Collision2D coll)
	{
		// Only impacts with a relative speed above 10 play the hit sound.
		if (coll.relativeVelocity.magnitude > HIT_THRESH)
		{
			audioSource.PlayOneShot(hitSound);
		}
	}
}
