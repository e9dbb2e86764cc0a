/*
 * A trap arrow that flies when Shoot sets its rigidbody velocity, either at once or after a delay.
 * On entering a trigger it cuts a StoneBall it touches. If it touches a GatesTrap instead, it
 * sticks into it: it reparents to the trap, stops and disables its collider. Only isActivated is
 * saved. A fired arrow is deactivated on load, and an unfired one is reset to its first parent, at
 * rest, kinematic and with its collider on.
 */
using System.Collections;
using UnityEngine;

public class TrapArrow : DieWithGloryScript
{
    public Vector2 velocity;
    public Rigidbody2D rigidbody;
    public Collider2D collider;

    private bool isActivated;
    private Transform parent;

    #region Unity messages

    public override void Awake()
    {
        base.Awake();
        // The starting parent is kept so LoadFromState can undo the reparenting done when it hits
        // a gates trap.
        parent = transform.parent;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        StoneBall stone = other.gameObject.GetComponent<StoneBall>();
        GatesTrap gatesTrap = other.gameObject.GetComponent<GatesTrap>();
        
        // The stone check comes first; an object with both components only gets Cut.
        if (stone != null)
        {
            stone.Cut();
        }
        else if (gatesTrap != null)
        {
            transform.SetParent(gatesTrap.transform);
            rigidbody.velocity = Vector2.zero;
            collider.enabled = false;
        }
    }

    public void Shoot()
    {
        // With no rigidbody assigned, Shoot does nothing and isActivated stays false.
        if (rigidbody != null)
        {
            isActivated = true;
            rigidbody.velocity = velocity;
        }
    }

    public void Shoot(float delay)
    {
        StartCoroutine(DelayerShootRoutine(delay));
    }
    
    private IEnumerator DelayerShootRoutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        Shoot();
    }
    #endregion
    
    public override ScriptState SaveToState()
    {
        return new TrapState
        {
            isActivated = isActivated
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        TrapState trapState = scriptState as TrapState;

        if (trapState != null)
        {
            isActivated = trapState.isActivated;

            if (isActivated)
            {
                // A fired arrow is taken out of the scene rather than put back in flight.
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                rigidbody.velocity = Vector2.zero;
                rigidbody.isKinematic = true;
                transform.SetParent(parent);
                collider.enabled = true;
            }
        }
    }

    [System.Serializable]
    private class TrapState : ScriptState
    {
        public bool isActivated;
    }
}
