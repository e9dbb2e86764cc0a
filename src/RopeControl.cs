/*
 * Attaches the character to a segmented 2D rope and moves it along that rope. When the character
 * touches a "rope2D" collider while airborne, or the rope is auto-climb, it stores that rope's
 * chain list and the touched chain's index as a fractional height, then Join pins the body to the
 * rope's virtual rigidbody. While hanging, Update feeds the animator and reads swing and climb
 * input each frame; Climb changes height and calls Join again. Jump and release come through
 * custom input actions. ReleaseRope undoes the joints, makes the chain physics dynamic again and
 * blocks grabbing that rope for delayBeforeSecondHang seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class RopeControl : MonoBehaviour
{
	/// <summary>
	/// Static, so every RopeControl shares one list. It is assigned from the grabbed rope and read
	/// by Join, Unjoin, ChainIndex and the climb limits.
	/// </summary>
	private static List<Transform> chains;

    private RopeParent ropeParent;
    public bool canInteractWithRopes = true;

	/// <summary>
	/// Fractional index into chains, starting at the touched chain's index, so 0 is the first
	/// chain. Climbing up lowers it (ClimbUp passes -1), and Climb keeps it within
	/// 0..chains.Count-1 or releases.
	/// </summary>
	public float height;
    private Animator anim;
    public bool onRope;

    public float delayBeforeSecondHang = 1f;

	/// <summary>
	/// Taken from the second HingeJoint2D on this object in Start.
	/// </summary>
	private HingeJoint2D jointToVirtualRope;
	private Rigidbody2D virtualRope;
	private Transform hand;

	#region swing

	private float direction;

	#endregion

	#region jump

	public float jumpForceFactor = 3500f;
    /// <summary>
    /// Converts height into a length for Jump only; Join uses ropeParent.chainLength instead.
    /// </summary>
    private float chainLength = 0.1f;
    private float jumpDistance = 0.5f;

    /// <summary>
    /// Minus infinity lets the first cooldown checks pass straight away.
    /// </summary>
    private float lastJumpTime = -Mathf.Infinity;
    private float lastSwingTime = -Mathf.Infinity;
    private const float jumpCooldown = 0.25f;
    private bool onAir;

	private const float swingCooldown = 1f;

	bool jumpEnabled
	{
		get{ return ropeParent.jumpEnabled; }
	}

	bool climbOnAirEnabled
	{
		get{ return ropeParent.climbOnAirEnabled; }
	}

	bool swingEnabled
	{
		get{ return ropeParent.swingEnabled; }
	}

	public float swingForce
	{
		get{ return ropeParent.swingForce; }
	}

	#endregion

	public event Action onRopeTaken;
	public event Action onRopeReleased;
	public event Action onClimbed;
	public event Action onJumped;
	public event Action<RopeParent> OnClimbEnd;

	void Awake()
    {
        SceneManager.ropeControl = this;
    }

	void Start()
	{
		anim = GetComponent<Animator>();
		var hingeJoints = GetComponents<HingeJoint2D>();

		// Needs at least two HingeJoint2D components here, otherwise the index throws.
		jointToVirtualRope = hingeJoints[1];

        hand = GetComponentInChildren<HandMarker>().transform;
	}

	void OnEnable()
	{
		CustomInput.onActionTriggered += HandleCustomAction;
	}

	void OnDisable()
	{
		CustomInput.onActionTriggered -= HandleCustomAction;
	}

	void HandleCustomAction(InputActionInfo info)
	{
		if(onRope)
		{
			if(info.action == InputAxises.RopeJump)
			{
				// A jump is only attempted while the forward ground check reports contact.
				if(SceneManager.vikingGroundCheck.forward.Collided())
				{
					Jump();
				}
			}

			if(info.action == InputAxises.ReleaseRope)
			{
				ReleaseRope();
			}
		}
	}

	void Update()
    {
        if (!canInteractWithRopes)
        {
            return;
        }

		if (onRope)
        {
            anim.SetBool("Rope", onRope);
            anim.SetBool("RopeJump", onAir);
            anim.SetFloat("Speed", GetComponent<Rigidbody2D>().velocity.x);

            // Turns the character around when the rope hangs near a wall and the backward check
            // touches something.
            if(ropeParent.nearWall && SceneManager.vikingGroundCheck.backward.Collided())
            {
                SceneManager.vikingControl.GetComponent<FacingFlipper>().Flip();
            }

            // Clears onAir only after the jump cooldown, with forward contact, and with x-velocity
            // below 0.0001, which any leftward motion also satisfies.
            if(GetComponent<Rigidbody2D>().velocity.x < 0.0001f && lastJumpTime < TimeManager.GameTime() - jumpCooldown 
				&& SceneManager.vikingGroundCheck.forward.Collided())
            {
                onAir = false;
            }

            CheckInputs();
        }

        if (SceneManager.vikingGroundCheck.down.collided && !canInteractWithRopes)
        {
            canInteractWithRopes = true;
        }
    }

	#region Rope calculation

    // Hack to make the hand in the right place
    // We have to be sure that hand moves SMOOTH. otherwise it would bug physics of the rope (neurasthenic motion of segments).
    void TuneHandAnchors()
    {
        var anchor = transform.InverseTransformPoint(hand.position);

        jointToVirtualRope.anchor = anchor;

        chains[ChainIndex()].GetComponent<Chain>().externalJoint.connectedAnchor = anchor;
    }

    void CheckInputs()
    {
		if (CustomInput.GetAxis(InputAxises.Horizontal) != 0)
		{
			Swing(CustomInput.GetAxis(InputAxises.Horizontal));
		}

		// Auto-climb climbs up only while height is at or above maxHeight. For example, with
		// maxHeight 3 and height 3.0, one step brings height just below 3 and the climbing stops.
		if (CustomInput.GetBoolAxis(InputAxises.AutoClimbOnRope) && ropeParent.autoClimb)
		{
			if (height >= ropeParent.maxHeight)
			{
				ClimbUp();
			}
		}
		else
		{	
			if (CustomInput.GetAxis(InputAxises.Vertical) > 0)
			{
				if (height >= ropeParent.maxHeight)
				{
					ClimbUp();
				}
			}
			else if (CustomInput.GetAxis(InputAxises.Vertical) < 0)
			{
				// Climbing down is blocked at the last chain index.
				if (height < chains.Count - 1)
				{
					ClimbDown();
				}
			}
			else
			{
				anim.SetBool("Climbing", false);
			}
		}
    }

    void Jump()
    {
		if (!jumpEnabled)
			return;

        if (onAir)
        {
            return;
        }

        // Treats the rope length d = height * 0.1 as a pendulum swung sideways by x = 0.5. Then d
        // - sqrt(d² - x²) is the height it rises, and force grows with its square root. For height
        // 10: d = 1, sqrt(0.75) ≈ 0.866, rise ≈ 0.134, force ≈ 3500 * 0.366 ≈ 1281. When d ≤ 0.5,
        // the Max clamps the inner root to 0, so force = 3500 * sqrt(d).
        var distance = height * chainLength;
        var x = jumpDistance;
        var force = jumpForceFactor * Mathf.Sqrt(distance - Mathf.Sqrt(Mathf.Max(0, distance * distance - x * x)));

        // The push goes in negative x whatever way the character faces.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-force, 0));

        anim.SetBool("Ground", false);
        lastJumpTime = TimeManager.GameTime();
        onAir = true;

        SceneManager.vikingSound.PlayJumpSound();

		if(onJumped != null)
			onJumped();
    }

	void Swing(float direction)
	{
		if (!swingEnabled)
			return;
		
		// Allows at most one swing impulse per second of game time.
		if (lastSwingTime + swingCooldown > TimeManager.GameTime())
			return;
		
		SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(direction > 0);
		GetComponent<Rigidbody2D>().AddForce(new Vector2(swingForce * direction, 0));

		lastSwingTime = TimeManager.GameTime();
	}

	void ClimbDown()
	{
		Climb(1);
	}

	void ClimbUp()
	{
		Climb(-1);
	}

	void Climb(int direction)
	{
		var onGroundCondition = !onAir;
		var onAirAndClimbEnabled = onAir && climbOnAirEnabled;

		bool isClimbingEnabled = onGroundCondition || onAirAndClimbEnabled;

		if (!isClimbingEnabled)
			return;

		// Negative when climbing up, and scaled by frame time so the speed is climbingSpeed per
		// second.
		var heightChange = direction * Time.deltaTime * ropeParent.climbingSpeed;
		
		// Climbing past index 0 pushes the body upward, raises OnClimbEnd and lets go of the rope.
		if (height + heightChange < 0)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 700));

			if(OnClimbEnd != null)
				OnClimbEnd(ropeParent);

			ReleaseRope();
			return;
		}
		
		// A step that would pass the last chain is dropped entirely, with no partial move.
		if (height + heightChange > chains.Count - 1)
			return;
		
		anim.SetBool("Climbing", true);
		anim.SetFloat("ClimbingDirection", heightChange);
		
		height += heightChange;
		// Join repositions the body and rebuilds the joints for the new height.
		Join();
		
		if (onClimbed != null)
			onClimbed();
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (!onRope && coll.gameObject.tag == "rope2D" && SceneManager.vikingDeath.alive 
			&& canInteractWithRopes)
		{
			ropeParent = coll.transform.parent.GetComponent<RopeParent>();

			// Grabbing needs an auto-climb rope or no ground below, and the rope must not be in
			// its post-release lockout.
			if (ropeParent.autoClimb || !SceneManager.vikingGroundCheck.down.Collided())
			{
				if (!ropeParent.isEnabledForClimb)
					return;

				chains = ropeParent.chains;
				var t = coll.transform;
				height = chains.IndexOf(t);
				TakeRope();
			}
		}
	}

    /// <summary>
    /// Chain just below the grip, clamped to the last index. Example: height 2.7 gives (int)3.7 =
    /// 3; with three chains, Min(2, 3) = 2.
    /// </summary>
    int ChainIndex()
    {
        return Mathf.Min(chains.Count - 1, (int)(height + 1));
    }

    void TakeRope()
    {
		SceneManager.vikingControl.LockControlsBy(this);
        anim.SetFloat("Speed", 0);

        onRope = true;
        onAir = false;

        // Join needs onRope set and ropeParent/chains assigned beforehand.
        Join();

		ropeParent.RopeTaken();

        if(onRopeTaken != null)
            onRopeTaken();
    }

    public void ReleaseRope()
    {
		if (!onRope)
			return;

        onRope = false;
		SceneManager.vikingControl.UnlockControls(this);

        anim.SetBool("Rope", false);
        Unjoin();

        // Release order matters: controls unlock and Unjoin runs before the lockout coroutine
        // starts.
        StartCoroutine(ReleaseRopeRoutine());
	}
	
	IEnumerator ReleaseRopeRoutine()
	{
		// Captured locally so the lockout ends on the rope that was released, even if ropeParent
		// changes during the wait.
		var releasedRope = ropeParent;
		releasedRope.isEnabledForClimb = false;
		
		yield return new WaitForSeconds(delayBeforeSecondHang);
		
		releasedRope.isEnabledForClimb = true;
	}

    void Join()
    {
        var chain = chains[ChainIndex()];
        
		var r = ropeParent.GetComponent<RopeParent>();

		virtualRope = r.virtualRope.GetComponent<Rigidbody2D>();

		var ropeVector = (transform.position - virtualRope.transform.position).change(z: 0);
		
		// If the body sits within 0.1 of the virtual rope origin, the direction cannot be
		// normalized reliably, so it falls back to straight down.
		if (ropeVector.sqrMagnitude < 0.01f)
			ropeVector = -Vector2.up;
		
		ropeVector = ropeVector.normalized;
		
		// Places the body height * chainLength along that direction from the virtual rope's
		// origin.
		transform.position = virtualRope.transform.position + ropeParent.chainLength * ropeVector * height;

        jointToVirtualRope.connectedBody = virtualRope;
        jointToVirtualRope.enabled = true;
        jointToVirtualRope.connectedAnchor = virtualRope.transform.InverseTransformPoint(transform.position);

		var handJoint = chain.GetComponent<Chain>().externalJoint;		
		handJoint.enabled = true;
		handJoint.connectedBody = GetComponent<Rigidbody2D>();

		handJoint.anchor = -r.anchor;
		
        // The anchor is cut into ChainIndex() equal steps, and segment i is placed at the midpoint
        // (i + 0.5) of its step.
        var divided = jointToVirtualRope.connectedAnchor / ChainIndex();

        for (int i = 0; i < chains.Count; i++)
        {
            var chainCheck = chains[i];
            
			// Segments above the grip become kinematic children of the virtual rope, with their
			// joints off, laid in a straight line. The look rotation keeps only its z and w parts
			// so it stays in the plane.
			if (i < ChainIndex())
            {
                chainCheck.transform.SetParent(virtualRope.transform);

                chainCheck.GetComponents<HingeJoint2D>().ToList().ForEach(hj => hj.enabled = false);
                

                chainCheck.GetComponent<Rigidbody2D>().isKinematic = true;

                chainCheck.localPosition = divided * (i + 0.5f);
                var rot = Quaternion.LookRotation(-divided, Vector3.up);
                rot.x = 0;
                rot.y = 0;
                chainCheck.localRotation = rot;
            }
            else
            {
                // Segments at or below the grip go back under the rope parent. Only joints linking
                // to other rope2D bodies are turned back on.
                chainCheck.transform.SetParent(ropeParent.transform);

                chainCheck.GetComponents<HingeJoint2D>()
                    .ToList()
                    .Where(hj => hj.connectedBody && hj.connectedBody.CompareTag("rope2D"))
                    .ToList()
                    .ForEach(hj => hj.enabled = true);

                chainCheck.GetComponent<Rigidbody2D>().isKinematic = false;
            }

            // Only the grip chain keeps its external joint, so a single chain stays tied to the
            // character.
            if (i != ChainIndex())
            {
                chainCheck.GetComponent<Chain>().externalJoint.enabled = false;
            }
        }
    }

    void Unjoin()
    {
        jointToVirtualRope.enabled = false;

        for (int i = 0; i < chains.Count; i++)
        {

            var chainCheck = chains[i];

            chainCheck.transform.SetParent(ropeParent.transform);

            chainCheck.GetComponents<HingeJoint2D>()
                .ToList()
                .Where(hj => hj.connectedBody && hj.connectedBody.CompareTag("rope2D"))
                .ToList()
                .ForEach(hj => hj.enabled = true);

            chainCheck.GetComponent<Rigidbody2D>().isKinematic = false;

            chainCheck.GetComponent<Chain>().externalJoint.enabled = false;
        }


        // Reconnects the first chain to "tackRopeTop"; First throws if no such joint exists.
        chains[0].GetComponents<HingeJoint2D>().First(hj => hj.connectedBody && hj.connectedBody.gameObject.name == "tackRopeTop").enabled = true;

        if(onRopeReleased != null)
            onRopeReleased();

        ropeParent.RopeReleased();
    }

    	#endregion
}
