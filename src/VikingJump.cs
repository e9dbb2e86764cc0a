/*
 * Handles jumping for the viking, with a 0.25 second cooldown and an optional double jump. Ready
 * allows a jump when grounded, or once in the air while double jump is enabled. Use applies the
 * upward force, plays the sound and raises onUse.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace

public class VikingJump : Ability {

	public float jumpForce = 500f;       // Сила прыжка
	public Cooldown cooldown;

	private bool duringDoubleJump;	// Флаг двойного прыжка
	public bool doubleJumpEnabled;

	public event System.Action onUse;
	private void OnUse()
	{
		onUse?.Invoke();
	}

	public override void Awake()
	{
		base.Awake();
		cooldown = new Cooldown(0.25f);
	}

    protected override void LoadFromState(ScriptState scriptState)
    {
		base.LoadFromState(scriptState);
		// Clearing the cooldown after loading allows an immediate jump.
		cooldown.BreakCooldown();
    }

    // Ready - принимает решение о текущей возможности прыжка
    public bool Ready()
	{
		if (cooldown.OnCooldown() || DialogManager.currentDialog != null)
		{
			return false;
		}

		// Запрет прыжка на верёвке
		if (SceneManager.ropeControl.onRope || SceneManager.simpleRopeControl.onRope)
		{
			return false;
		}
		
		return SceneManager.vikingGroundCheck.down.Collided() || !duringDoubleJump && doubleJumpEnabled;
		
	}


    public void Use(float xDirection = 0) {
		if (!Ready())
		{
			return;
		}
		
		cooldown.StartCooldown();
		GetComponent<Rigidbody2D>().AddForce(new Vector2(xDirection, jumpForce));
		
		if (!duringDoubleJump && !SceneManager.vikingGroundCheck.down.Collided())
		{
			// The queued upward force still applies after velocity.y is zeroed, so the default
			// force of 500 becomes 550 on a double jump. duringDoubleJump only resets on a
			// grounded jump.
			duringDoubleJump = true;
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce / 10));
		}
		else if (SceneManager.vikingGroundCheck.down.Collided())
		{
			duringDoubleJump = false;
		}

		SceneManager.vikingSound.PlayJumpSound();
		OnUse();
    }

}
