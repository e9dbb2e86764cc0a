/*
 * Fireball that damages a VikingFloatingPlatform it touches. Its spawner calls StartFlight and
 * FallToLava, and onCollide lets the spawner stop the flight.
 */
using Assets.Scripts.MySceneScripts.Ch4___tutorial_level___rescue;
using System;
using UnityEngine;

public class Fireball : MonoBehaviour
{
    public float fireballDamage = 4f;
    /// <summary>
    /// Static, so one setting covers every fireball; when true, a hit still plays the sound and
    /// sets the fact but deals no damage.
    /// </summary>
    public static bool easyMode = false;

    public ParticleSystem particles;
    public Action onCollide;
    public FireballSound sound;

    private MeshRenderer fireballMeshRenderer;
			
	void Awake()
    {
        sound = GetComponent<FireballSound>();
        fireballMeshRenderer = GetComponent<MeshRenderer>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        var viking = other.GetComponent<VikingFloatingPlatform>();

        if (viking != null)
        {
            if (!easyMode) viking.platformHealth -= fireballDamage;
            
            sound.CollideToPlatform();
            // Hides the mesh and stops the particles, child systems included.
            SetVisible(false);
           
            // The spawner's handler stops its flight coroutine and parks the fireball at the start
            // point.
            if (onCollide != null) onCollide();
            LevelManager.SetFact(Fact.FireballHit);
       }
    }

    public void FallToLava()
    {
        SetVisible(false);
        sound.FallToLava();
    }

    public void StartFlight()
    {
        SetVisible(true);
        sound.StartFlying();
    }

    private void SetVisible(bool visible)
    {
        fireballMeshRenderer.enabled = visible;
        
        if (visible)
        {
            particles.Play(true);
        }
        else
        {
            particles.Stop(true);
        }
    }
}
