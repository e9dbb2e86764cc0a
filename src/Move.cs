/*
 * Provides horizontal walking and running on a Rigidbody2D. Run picks the speed cap. Use drives
 * velocity toward that cap in a direction while the character is in Ground mode and that
 * direction's hold cooldown is idle, and turns the character to face it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(FacingFlipper))]
public class Move : Ability {

	public Rigidbody2D rigidbody2D;
	public float walkSpeed = 4f;
	public float runSpeed = 12f;
	public Cooldown holdLeft;
	public Cooldown holdRight;

	private FacingFlipper facingFlipper;
	private float maxSpeed;
	
	private const float STEP_FORCE = 500;

	public event System.Action onUse;
	private void OnUse()
	{
		onUse?.Invoke();
	}

	public void Run(bool on) {
		maxSpeed = on ? runSpeed : walkSpeed;
    }

    public override void Awake() {
		base.Awake();
		Run(false);
		rigidbody2D = GetComponent<Rigidbody2D>();
		facingFlipper = GetComponent<FacingFlipper>();
		holdLeft = new Cooldown(0.25f);
		holdRight = new Cooldown(0.25f);
    }

    public void Use(float direction) {
		Cooldown holdDirection = direction > 0 ? holdRight : holdLeft;
		if (CanUseAbility() && !holdDirection.OnCooldown())
		{
			OnUse();
			// Faster motion in the same direction is kept. With maxSpeed 4, direction 1 and
			// velocity.x 6, nothing changes; with direction -1 at 6, velocity becomes -4. A
			// direction of 0.5 sets speed 2.
			if (rigidbody2D.velocity.x * direction < maxSpeed)
			{
				rigidbody2D.velocity = new Vector2(direction * maxSpeed, rigidbody2D.velocity.y);
			}
			
			facingFlipper.SetFacing(direction > 0);
		}
    }
	
	private bool CanUseAbility()
	{
		return GetComponent<CharacterMode>().MovingMode() == CharacterMovingMode.Ground;
	}

	public void Stop() {
		rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
    }

	public void Walk(Vector2 direction, float duration)
	{
		StartCoroutine(AutoWalkRoutine(direction, duration));
	}

	private IEnumerator AutoWalkRoutine(Vector2 direction, float timer)
	{
		while (timer > 0)
		{
			if (Mathf.Abs(rigidbody2D.velocity.x) < maxSpeed)
			{
				rigidbody2D.velocity = new Vector2(direction.x * maxSpeed, rigidbody2D.velocity.y);
				// The timer only drains on frames where velocity was below the cap and got set.
				timer -= Time.deltaTime;
			}

			yield return new WaitForEndOfFrame();
		}
	}
}
