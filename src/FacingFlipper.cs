/*
 * Keeps a character's left or right facing. Facing exposes an onFlip event, initialised empty so
 * it can always be invoked. FacingFlipper applies the facing by rotating the transform about the
 * vertical axis, mirroring the z scale and setting the animator's Flip flag, and it saves
 * facingRight as its state.
 */
using System;
using UnityEngine;

// ReSharper disable once CheckNamespace

public abstract class Facing : DieWithGloryScript
{
	public event Action onFlip = () => { };

	public void OnFlip()
	{
		onFlip();
	}

	public abstract bool FacingRight();
}

public class FacingFlipper : Facing
{
    private Animator animator;

    public bool facingRight;

    [Serializable]
    public class State : ScriptState
    {
        public bool facingRight = true;
    }

    public State state;

    #region serialization

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        facingRight = state.facingRight;
        OnFlip();
    }

    public override ScriptState SaveToState()
    {
        state.facingRight = facingRight;
        return state;
    }

	#endregion

    public override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
    }

    public override void Start()
    {
        // The right-facing pose is applied first, then facingRight is re-applied as it stands
        // after base.Start.
        SetFacing(true);
        base.Start();
        SetFacing(facingRight);
    }

    public void Flip()
    {
        facingRight = !facingRight;
        SetFacing(facingRight);
        OnFlip();
    }

    public void SetFacing(bool right)
    {
        facingRight = right;
        transform.rotation = Quaternion.AngleAxis(facingRight ? 0 : 180, Vector3.up);
        transform.localScale = new Vector3(1, 1, facingRight ? 1 : -1);
        if (animator != null)
        {
            animator.SetBool("Flip", facingRight);
        }
        OnFlip();
    }
    
    public void UpdateFacing()
    {
	    SetFacing(facingRight);
    }

    public void FlipToTarget(GameObject target)
    {
        // Only the horizontal offset is kept. Because facing left rotates the transform 180
        // degrees, transform.right then points along -x, so a target on the other side gives a
        // different unit vector and triggers a flip.
        Vector3 facingDirection = Vector3.Scale(target.transform.position - transform.position, Vector3.right).normalized;
        if (facingDirection != transform.right)
        {
            Flip();
        }
    }

    public override bool FacingRight()
    {
        return facingRight;
    }
}
