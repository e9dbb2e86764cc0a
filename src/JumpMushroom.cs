/*
 * Bounces the viking upward when he enters the mushroom's trigger with his jump ready. It then
 * sets his facing, starts the jump cooldown, plays a random sound and the jump animation, and
 * raises OnJump. JumpMushrooms fills mushroomsGroup and listens to OnJump to track the last
 * mushroom used.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpMushroom : MonoBehaviour
{
    public float force = 500;
    public event System.Action<JumpMushroom> OnJump;

    public bool facingRight;

    public List<AudioClip> soundsList;

    public Transform stabilityPoint;
    [HideInInspector]
    public JumpMushrooms mushroomsGroup;

    private Animator animator;
    private const string JUMP_ANIMATOR_STATE = "jumped";
    private Sound sound;

    private void Start()
    {
        animator = GetComponent<Animator>();
        sound = GetComponent<Sound>();
        // The animator is held at speed 0 until a bounce restarts the clip.
        if (animator != null)
        {
        	animator.speed = 0f;
        }
        // Falls back to the mushroom's own position when no point is assigned.
        if (stabilityPoint == null)
        {
        	stabilityPoint = transform;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (ReferenceEquals(other.gameObject, SceneManager.viking) && SceneManager.viking.GetComponent<VikingJump>().Ready())
        {
            SceneManager.vikingControl.ResetControls();

            var vikingRb = other.GetComponent<Rigidbody2D>();

            // A new mushroom zeroes all velocity. A repeat bounce on the last used one keeps the
            // horizontal part: (2, -5) becomes (2, 0) before the upward force of 500 is added.
            if (mushroomsGroup == null || mushroomsGroup.LastUsedMushroom != this)
            {
                vikingRb.velocity = Vector2.zero;
            }
            else
            {
                vikingRb.velocity = new Vector2(vikingRb.velocity.x, 0f);
            }
            vikingRb.AddForce(Vector2.up * force);

            SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(facingRight);
            SceneManager.viking.GetComponent<VikingJump>().cooldown.StartCooldown();

            if (sound != null)
            {
                sound.PlayRandomFromList(soundsList);
            }
            if (animator)
            {
                // Playing from normalized time 0 restarts the jumped state even if it is still
                // running.
                animator.Play(JUMP_ANIMATOR_STATE, 0, 0f);
                animator.speed = 1f;
            }

            if (OnJump != null)
            {
                OnJump(this);
            }
        }
    }
}
