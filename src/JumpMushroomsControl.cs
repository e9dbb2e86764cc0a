/*
 * While IsOnMushrooms is set, a point-and-click to either side of the body pushes it sideways, at
 * most once per cooldown. CorrectPosition pulls it toward a target x.
 */
using UnityEngine;

public class JumpMushroomsControl : MonoBehaviour
{
    private const float BLIND_AREA_WIDTH = 1f;
    private const float CONTROL_FORCE = 5f;
    private const float COOLDOWN = 0.5f;
    private const float CORRECTION_FORCE = 30f;

    public bool IsOnMushrooms { get; set; }

    private Rigidbody2D rigidbody;

    private float lastJumpTime = -float.MaxValue;

    private void Start()
    {
        this.rigidbody = base.GetComponent<Rigidbody2D>();
    }

    private void OnEnable()
    {
        CustomInput.onActionTriggered += HandleCustomActions;
    }

	private void OnDisable()
	{
		CustomInput.onActionTriggered -= HandleCustomActions;
	}

	private void HandleCustomActions(InputActionInfo info)
	{
		if (info.action == InputAxises.PointAndClick && this.IsOnMushrooms)
		{
			Vector2 v = info.actionPosition.Value;
			// With the body at x = 3, a click at 1.5 pushes left, one at 3.8 does nothing and one
			// at 4.5 pushes right.
			if (v.x < base.transform.position.x - BLIND_AREA_WIDTH)
			{
				this.Use(false);
			}
			else if (v.x > base.transform.position.x + BLIND_AREA_WIDTH)
			{
				this.Use(true);
			}
		}
	}

    private void Use(bool right)
    {
        // The start value makes the first use always pass. After that, pushes are at least 0.5
        // seconds apart.
        if (Time.time - this.lastJumpTime > COOLDOWN)
        {
            // Clearing moveCommand stops the CharacterController from steering against the push.
            base.GetComponent<CharacterController>().moveCommand = null;
            this.rigidbody.AddForce((right ? Vector2.right : Vector2.left) * CONTROL_FORCE, ForceMode2D.Impulse);
            SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(right);
            this.lastJumpTime = Time.time;
        }
    }

    public void CorrectPosition(Vector3 pos)
    {
		Vector3 diff = pos - SceneManager.viking.transform.position;
		// Scaling by Vector3.right keeps only the x gap. A 2-unit gap gives a force of 60.
		diff = Vector3.Scale(diff, Vector3.right);
        this.rigidbody.AddForce(diff * CORRECTION_FORCE);
    }
}
