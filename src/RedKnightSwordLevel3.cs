/*
 * Drops the red knight's sword when the knight hangs and stops it when it lands. The sword stays
 * hidden and kinematic until Drop, then falls through the balcony, whose colliders it ignores. On
 * the first other Ground-layer trigger, Ground freezes it, records SwordGrounded and plays its
 * sound. UpdateProps derives the body and renderer settings from the saved dropped and grounded
 * flags.
 */
using System;
using UnityEngine;
using System.Linq;
using Prime;
using Object = UnityEngine.Object;

public class RedKnightSwordLevel3 : DieWithGloryScript
{
    #region State
    [Serializable]
    public class State : ScriptState
    {
        public bool dropped = false;
        public bool grounded = false;
    }
    #endregion

    public RedKnightLevel3 redKnight;
    private Rigidbody2D body;
    private MeshRenderer rend;

    public GameObject balcony;

    public State state;

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
        UpdateProps();
    }

    public override ScriptState SaveToState()
    {
        return state;
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Ground") && col.gameObject != balcony)
        {
            Debug.LogFormat("Grounded by: {0}", col.transform.Path());
            Ground();
        }
    }

    private void Ground()
    {
        GetComponent<AudioSource>().Play();
        state.grounded = true;
        LevelManager.SetFact(Fact.SwordGrounded, true);
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        UpdateProps();
    }

    public override void Awake()
    {
        base.Awake();

        redKnight.onHanging += OnRedKnightHanging;
        body = GetComponent<Rigidbody2D>();
        rend = GetComponent<MeshRenderer>();
    }

    public void OnRedKnightHanging()
    {
        Drop();
    }

    [ContextMenu("Drop")]
    private void Drop()
    {
        state.dropped = true;
        Debug.LogFormat("Drop sword");
        UpdateProps();

        var swordCollider = GetComponent<Collider2D>();
        // Ignoring every balcony collider lets the falling sword pass through the balcony;
        // OnTriggerEnter2D skips the balcony for the same reason.
        balcony.GetComponents<Collider2D>().ToList().ForEach(c => Physics2D.IgnoreCollision(swordCollider, c));
    }

    private void UpdateProps()
    {
        // Not dropped: kinematic and hidden. Dropped: dynamic and visible. Dropped and grounded:
        // kinematic again but still visible.
        body.isKinematic = !state.dropped || state.grounded;
        
        rend.enabled = state.dropped;
    }
}
