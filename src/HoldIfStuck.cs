/*
 * Blocks walking into a wall while airborne. When the forward check hits and the down check does
 * not, the hold cooldown for the facing side starts, and Move.Use refuses that direction while it
 * runs. Leaving a collision or touching ground breaks both holds.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class HoldIfStuck : Ability
{
    private Move move;
    private FacingFlipper facingFlipper;
    
    public override void Awake()
    {
        base.Awake();
        move = GetComponent<Move>();
        facingFlipper = GetComponent<FacingFlipper>();
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        holdIfStuck();
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        holdIfStuck();
    }
    
    private void OnCollisionExit2D(Collision2D coll)
    {
        ReleaseAll();
    }

    private void ReleaseAll()
    {
        move.holdLeft.BreakCooldown();
        move.holdRight.BreakCooldown();
    }

	private void holdIfStuck()
	{
		if (SceneManager.vikingGroundCheck.forward.Collided() && !SceneManager.vikingGroundCheck.down.Collided())
		{
			Cooldown holdDirection = facingFlipper.facingRight ? move.holdRight : move.holdLeft;
			holdDirection.StartCooldown();
		}
		else
		{
			ReleaseAll();
		}
	}
}
