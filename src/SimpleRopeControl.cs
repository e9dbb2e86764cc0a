/*
 * Hangs the character from a Rope built of RopeChain segments. OnTriggerEnter2D grabs a chain when
 * the character is airborne, alive and the rope allows controls; regrabbing the same rope within
 * DELAY_BEFORE_HANG is refused. While hanging, Update sets animator values, handles auto-swing and
 * auto-climb input, tilts the body toward a chain behind the grip and reports each swing reversal
 * through onRopeMaxAmplitude. Climbing gives the body a velocity along the chain, and StopClimb
 * freezes it as kinematic. Release detaches the body and passes on the chain's velocity, capped at
 * MAX_JUMP_FORCE.
 */
using UnityEngine;
using System;

public class SimpleRopeControl : SimpleRopeControlBase
{
	private Animator anim;
	
	#region Animator
	
	[HideInInspector]
	public bool onRope;
	
	float direction;

	#endregion
	
	#region swing
	
	const float SWING_FORCE = 30f;
	
	#endregion
	
	#region Other fields
	
	private VikingDeath death;
	private VikingControl vikingControl;

	private const float HAND_DISTANCE = 1.25f;
	private const float DELAY_BEFORE_HANG = 0.4f;

	private Rope lastRope;

	private float lastSwingTime = 0;
	private float lastSwingDirection = 0;
	float currentChainVelocityX;

	float lastHangTime;

	bool isCeiling = false;

	public bool CanMakeNewSwing{ get; private set; } 

	#endregion
	
	#region Consts

	const float ROTATION_FIX_THRESHOLD = 1f;
	const float MAX_JUMP_FORCE = 10f;
	const float JUMP_OFF_FORCE = 4f;

	#endregion
	
	#region Events
	
	public event Action onRopeTaken;
	public event Action onRopeReleased;
	public event Action<float> onRopeMaxAmplitude;
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		base.LoadFromState(scriptState);
		
		// A loaded state never resumes hanging; Release returns early when not on a rope.
		Release();
	}
	
	#endregion
	
	public override void Awake()
	{
		base.Awake();
		
		SceneManager.simpleRopeControl = this;
		
		anim = GetComponent<Animator>();
		death = GetComponent<VikingDeath>();
		vikingControl = GetComponent<VikingControl>();
	}
	
	void OnEnable()
	{
		CustomInput.onActionTriggered += HandleCustomActions;
		death.OnDeath += DeathAction;
	}
	
	void OnDisable()
	{
		CustomInput.onActionTriggered -= HandleCustomActions;
		death.OnDeath -= DeathAction;
	}
	
	void AutoClimb(RopeChain chain)
	{
		// Climbs toward the target chain by the sign of its height difference from the current
		// chain, and stops once they match. Example: a target 2 units higher gives +1 and calls
		// ClimbUp.
		if (currentChain != null && currentChain != chain)
		{
			float direction = chain.transform.position.y - currentChain.transform.position.y;
			direction = direction > 0 ? 1 : direction < 0 ? -1 : 0;
			
			if (direction < 0)
			{
				ClimbDown();
			}
			else if (direction > 0)
			{
				ClimbUp();
			}
		}
		else
		{
			StopClimb();
		}
	}
	
	void HandleCustomActions(InputActionInfo info)
	{
		if (onRope)
		{
			if (info.action == InputAxises.PointAndClick)
			{
				Vector2 actionPos = info.actionPosition.Value;
				var actionButton = CheckActionButtonToActivate(actionPos, SceneManager.vikingControl.isItem);
				if(actionButton != null)
				{
					actionButton.ActionTapped();
				}
			}
		}
	}
	
	private ActivatableAction CheckActionButtonToActivate(Vector2 point, LayerMask layer)
	{
		// Looks in a 0.3 radius around the tap point and checks only the collider that
		// OverlapCircle returns.
		var col = Physics2D.OverlapCircle(point, 0.3f, layer);
		if (col)
		{
			var action = col.GetComponent<ActivatableAction>();
			if (action != null)
			{
				return action;
			}
		}
		
		return null;
	}
	
	public void JumpOff(float direction, bool useForce = false)
	{
		Release();
		
		if (useForce)
		{
			rigidBody.AddForce(new Vector2(direction, JUMP_OFF_FORCE), ForceMode2D.Impulse);
		}

		// The left jump point wins if either the last swing or the jump direction is negative.
		// Example: lastSwingDirection -1 with direction +1 picks left.
		if(lastRope != null)
		{
			if(lastRope.leftJumpPoint != null && (lastSwingDirection < 0 || direction < 0))
			{
				lastRope.leftJumpPoint.WalkByAI(null, false);
			}
			else if(lastRope.rightJumpPoint != null && (lastSwingDirection > 0 || direction > 0))
			{
				lastRope.rightJumpPoint.WalkByAI(null, false);
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (!onRope && !SceneManager.vikingGroundCheck.down.Collided() && death.alive && enabled)
		{
			currentChain = coll.gameObject.GetComponent<RopeChain>();
			
			if (currentChain != null)
			{
				rope = currentChain.Rope;

				if(!rope.disableForControls)
				{
					isCeiling = false;

					// A grab is allowed after 0.4 s since the last release, or at once on a
					// different rope.
					if(Time.time - lastHangTime > DELAY_BEFORE_HANG || rope != lastRope)
					{
						
						rope.onRopeController = this;
						rope.isHeavy = true;

						onRope = true;
						vikingControl.LockControlsBy(this);
						
						Join(currentChain);
						
						if (onRopeTaken != null)
							onRopeTaken();
					}
				}else{
					// Clears the references so a disabled rope leaves no grab state behind.
					currentChain = null;
					rope = null;
				}
			}
		}
		else if(onRope && coll.gameObject.GetComponent<RopeChain>() == null)
		{
			var ropeCeiling = coll.gameObject.GetComponent<RopeCeiling>();
			if(ropeCeiling != null)
			{
				// A RopeCeiling contact blocks auto-climb in CheckInputs until OnTriggerExit2D
				// clears it.
				isCeiling = true;
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(rope != null)
		{
			var ropeCeiling = other.gameObject.GetComponent<RopeCeiling>();
			if(ropeCeiling != null)
			{
				isCeiling = false;
			}
		}
	}
	
	void Update()
	{
		if (onRope)
		{
			anim.SetBool("Rope", true);
			anim.SetFloat("Speed", currentChain.rigidBody.velocity.x);
			
			CheckInputs();
			
			UpdateCharecterRotation();
			UpdateChainVelocityData();
		}
	}

	void UpdateChainVelocityData()
	{
		if(currentChain == null)
		{
			Debug.LogError("CurrentChain is null!");
			return;
		}

		float chainVelocityX = currentChain.rigidBody.velocity.x;
		// Reduced to a sign, so every change, including reaching zero, counts as a reversal. This
		// raises the event and sets CanMakeNewSwing.
		chainVelocityX = chainVelocityX > 0 ? 1 : chainVelocityX < 0 ? -1 : 0;

		if(chainVelocityX != currentChainVelocityX)
		{
			if(onRopeMaxAmplitude != null)
			{
				onRopeMaxAmplitude(chainVelocityX);
			}
			
			currentChainVelocityX = chainVelocityX;
			CanMakeNewSwing = true;
		}
	}
	
	void CheckInputs()
	{
		if (CustomInput.GetBoolAxis(InputAxises.AutoSwingOnRope) && rope.autoSwing)
		{
			AutoSwing();
		}
		
		// Whenever auto-climb is not active, StopClimb runs every frame and holds the body
		// kinematic.
		if (CustomInput.GetBoolAxis(InputAxises.AutoClimbOnRope) && rope.autoClimb && !isCeiling)
		{
			if(rope.autoclimbTargetChain != null)
			{
				AutoClimb(rope.autoclimbTargetChain);
			}
			else
			{
				ClimbUp();
			}
		}
		else
		{
			StopClimb();
		}
	}
	
	void StopClimb()
	{
		anim.SetBool("Climbing", false);
		
		rigidBody.isKinematic = true;
		rigidBody.velocity = Vector2.zero;
	}
	
	void UpdateCharecterRotation()
	{
		if (currentChain != null && onRope)
		{
			var shift = (Vector2)(currentChain.transform.right * HAND_DISTANCE);
			// Finds the chain nearest a point HAND_DISTANCE behind the grip, against the chain's
			// right axis, and points the body's up axis at it.
			var theFurthest = rope.GetNearestChain((transform.position.xy() - shift), null);
			var lookVec = (theFurthest.transform.position - transform.position).xy().normalized;
			
			transform.up = lookVec;
			// When localScale.z is negative the facing is mirrored: y becomes 180 and z becomes
			// 360 - z.
			if (transform.localScale.z < 0)
				transform.localEulerAngles = new Vector3(0, 180, 360 - transform.localEulerAngles.z);
		}
	}
	
	public void Swing(float direction)
	{
		if (currentChain != null)
		{
			// Repeating a direction waits for autoSwingTimer, but a reversal applies at once.
			if (Time.time - lastSwingTime > rope.autoSwingTimer || lastSwingDirection != direction)
			{
				currentChain.rigidBody.AddForce(Vector2.right * direction * SWING_FORCE, ForceMode2D.Impulse);
				
				lastSwingTime = Time.time;
				lastSwingDirection = direction;
				SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(direction > 0);
			}
		}
	}
	
	void AutoSwing()
	{
		if (currentChain != null)
		{
			if (Time.time - lastSwingTime > rope.autoSwingTimer)
			{
				var facingDirection = SceneManager.viking.GetComponent<Facing>().FacingRight() ? 1 : -1;
				// The first swing follows the facing; after that each swing goes against the
				// previous one.
				var direction = lastSwingDirection == 0 ? facingDirection : -lastSwingDirection;
				
				currentChain.rigidBody.AddForce(Vector2.right * direction * SWING_FORCE, ForceMode2D.Impulse);
				
				lastSwingTime = Time.time;
				lastSwingDirection = direction;
				SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(direction > 0);
			}
		}
	}
	
	void ClimbDown()
	{
		var distance = Vector2.Distance(transform.position, currentChain.transform.position);
		
		// Climbing down lets go once grounded or once the body is farther than ChainLength from
		// its chain.
		if (SceneManager.vikingGroundCheck.down.Collided() || distance > rope.ChainLength)
		{
			Release();
		}
		else
		{
			Climb(1);
		}
	}
	
	void ClimbUp()
	{
		Climb(-1);
	}
	
	void Climb(int direction)
	{
		// 110 units per second; a negative value moves the body against the chain's right axis.
		float speed = direction * 110f * Time.deltaTime;
		
		Realign();
		
		var moveVec = currentChain.transform.right * speed;
		
		anim.SetBool("Climbing", true);
		anim.SetFloat("ClimbingDirection", speed);
		
		rigidBody.isKinematic = false;
		rigidBody.velocity = moveVec;
	}

	void DeathAction(StoryEventName deathCause)
	{
		Release();
	}
	
	public override void Release()
	{
		base.Release();
		
		// base.Release runs even when not on a rope.
		if (!onRope)
			return;
		
		StopAllCoroutines();
		vikingControl.UnlockControls(this);
		
		lastHangTime = Time.time;

		onRope = false;
		rope.onRopeController = null;
		
		ResetAnimations();
		StopClimb();
		
		rope.isHeavy = false;
		
		lastRope = rope;
		rope = null;
		
		// Read before currentChain is cleared, because Unjoin and the impulse run afterwards.
		var velocity = currentChain.rigidBody.velocity;
		
		currentChain = null;

		Unjoin();
		ApplyRopeVelocity(velocity);
		
		if (onRopeReleased != null)
			onRopeReleased();
	}
	
	private void ApplyRopeVelocity(Vector2 velocity)
	{
		// Caps the magnitude at 10. Example: (12, 5) has magnitude 13 and becomes about (9.23,
		// 3.85).
		var applicableVelocity = velocity.magnitude > MAX_JUMP_FORCE ? velocity.normalized * MAX_JUMP_FORCE : velocity;
		rigidBody.AddForce(applicableVelocity, ForceMode2D.Impulse);
	}
	
	private void ResetAnimations()
	{
		anim.SetBool("Rope", false);
		anim.SetBool("Ground", false);
		
		anim.Play("Idle");
	}
	
	void Unjoin()
	{
		transform.SetParent(null);
		
		// A tilt over 1 degree left after detaching triggers a facing update.
		if (transform.localEulerAngles.z > ROTATION_FIX_THRESHOLD)
		{
			GetComponent<FacingFlipper>().UpdateFacing();
		}

		rigidBody.isKinematic = false;
	}
}
