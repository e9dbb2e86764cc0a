/*
 * Handles the viking's revival. FreezeCharacter makes the body kinematic and still, locks
 * controls, and turns off the colliders and rope control. UnfreezeCharacter undoes each step, and
 * IsReviving is true in between. ReviveOnLastCheckpoint asks the last checkpoint's reviver to
 * revive and restores the facing saved there.
 */
using System;
using System.Collections;
using UnityEngine;

public class VikingRevival : MonoBehaviour {
	
    public RevivalCheckpoint lastCheckpoint;
    private Animator animator;
    private Rigidbody2D rigidbody;
    private FacingFlipper facingFlipper;
    /// <summary>
    /// Every Collider2D on this object, fetched once in Awake.
    /// </summary>
    private Collider2D[] colliders;
    private const string REMOVE_ARROW_ANIMATOR_TRIGGER = "";
    private const string STUN_ANIMATOR_TRIGGER = "";
    
    public bool IsReviving { get; private set; }
	
	void Awake () 
    {
        animator = GetComponent<Animator>();
        rigidbody = GetComponent<Rigidbody2D>();        
        facingFlipper = GetComponent<FacingFlipper>();        
        colliders = GetComponents<Collider2D>();
    }

    /// <summary>
    /// The lock is keyed by this object, so only the UnlockControls(this) call in UnfreezeCharacter
    /// releases it.
    /// </summary>
    public void FreezeCharacter()
    {
        IsReviving = true;
        rigidbody.isKinematic = true;
        rigidbody.velocity = Vector2.zero;
        SceneManager.vikingControl.LockControlsBy(this);
        EnableColliders(false);
        SceneManager.simpleRopeControl.enabled = false;
    }
    
    public void UnfreezeCharacter()
    {
        rigidbody.isKinematic = false;
        SceneManager.vikingControl.UnlockControls(this);
        EnableColliders(true);
        IsReviving = false;
        SceneManager.simpleRopeControl.enabled = true;
    }
    
    public void RemoveArrow()   
    {
        animator.Play(string.Empty); 
    }
    
    public void Stun()
    {
        SceneManager.vikingControl.LockControlsBy(this);
        SceneManager.simpleRopeControl.Release(); 
        SceneManager.simpleRopeControl.enabled = false;       
        animator.Play(String.Empty);
    }

    IEnumerator StunRoutine(float duration) 
    {
        yield return new WaitForSeconds(duration);
        SceneManager.vikingControl.UnlockControls(this);
    }
    
    public void EnableColliders(bool enable)
    {    
        for(int i=0; i < colliders.Length; i ++)
            colliders[i].enabled = enable;
    }

    /// <summary>
    /// Does nothing if no checkpoint has been recorded.
    /// </summary>
    public void ReviveOnLastCheckpoint()
    {
        if (lastCheckpoint != null) {
            lastCheckpoint.reviver.Revive();
            facingFlipper.SetFacing(lastCheckpoint.reviver.facingRight);
            SceneManager.simpleRopeControl.Release();
        }
    }
}
