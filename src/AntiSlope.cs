/*
 * Counters sliding on slopes. While the character is grounded, not mounted and active, it raycasts
 * down from the AntiSlopeRayCaster child. On a tilted surface it nudges horizontal velocity
 * against the slope and shifts the body vertically.
 */
using UnityEngine;
using System.Linq;

// ReSharper disable once CheckNamespace

/// <summary>
/// Ability component allow object no slide on slopes
/// </summary>
public class AntiSlope : Ability
{
	private Transform antiSlopeRayCaster;
	
	public LayerMask isGround;
	public bool active;
	public float slopesEqualizer = 0.6f;
	
	public override void Awake()
	{
		base.Awake();
		antiSlopeRayCaster = transform.Find("AntiSlopeRayCaster");
	}

	void FixedUpdate()
	{
		if (GetComponent<MountAbility>() && GetComponent<MountAbility>().mount != null)
		{
			return;
		}

		Vector2 currentVelocity = GetComponent<Rigidbody2D>().velocity;

		if (SceneManager.vikingGroundCheck.down.Collided() && active)
		{
			RaycastHit2D[] hits = Physics2D.RaycastAll(antiSlopeRayCaster.position, -Vector2.up, 1, isGround);
			// Trigger colliders are skipped, and if no solid hit exists the default hit tests
			// false and nothing changes.
			RaycastHit2D hit = hits.FirstOrDefault(x => !x.collider.isTrigger);
			
			Debug.DrawLine(antiSlopeRayCaster.position, hit.point, Color.cyan);

			if (hit)
			{
				if (Mathf.Abs(hit.normal.x) > 0.1)
				{
					GetComponent<Rigidbody2D>().velocity = new Vector2(currentVelocity.x - hit.normal.x * slopesEqualizer, currentVelocity.y);
					// Example: with normal.x 0.3, speed 4 and a step of 0.02, the body moves down
					// by 0.024 when velocity.x minus normal.x is positive, and up otherwise.
					// Time.deltaTime inside FixedUpdate equals the fixed step.
					transform.position = new Vector3(transform.position.x, transform.position.y - hit.normal.x * Mathf.Abs(currentVelocity.x) * Time.deltaTime * (currentVelocity.x - hit.normal.x > 0 ? 1 : -1), transform.position.z);
				}
			}
		}
	}
}
