/*
 * Drives a boulder that, once BowlderReleased is set and until BowlderRolledOut is set, is pushed
 * right at a fixed speed while keeping its vertical velocity. A rolling sound plays while it
 * moves. If it touches the viking before rolling out, he dies with the Bowlder event. When it
 * enters bowlderDestination's trigger, it sets BowlderRolledOut and starts the melt animation.
 */
using UnityEngine;

public class IceBowlderControl : DieWithGloryScript {
    public Animator animator;
    public GameObject bowlderDestination;
    public float KickForce = 1e+6F;

    AudioSource sound;
    new Collider2D collider;

    const string MELT_ANIMATOR_TRIGGER = "Melt";

    public override void Awake() {
        base.Awake ();

        sound = GetComponent<AudioSource> ();
        collider = GetComponent<Collider2D> ();
    }

    public override void Start ()
    {
        base.Start ();

        // Turns off contact with the two named bridge edge colliders so the boulder passes through
        // them; both objects must exist in the scene when Start runs.
        Physics2D.IgnoreCollision (
            collider,
            GameObject.Find ("BridgeToPlatform").GetComponent<EdgeCollider2D> ()
        );

        Physics2D.IgnoreCollision (
            collider,
            GameObject.Find ("BridgeWall").GetComponent<EdgeCollider2D> ()
        );
    }

    protected override void LoadFromState (ScriptState scriptState) {
        base.LoadFromState (scriptState);

        // A reload turns collision with the viking back on, undoing the ignore that a fatal hit
        // sets.
        collider.IgnoreCollision (SceneManager.viking, false);
    }

    void Sound (bool on = true)
    {
        // Returning early when the state already matches keeps Play from restarting the clip every
        // frame.
        if (sound.isPlaying == on)
            return;

        if (on) 
            sound.Play ();
        else 
            sound.Stop ();
    }

    void Update ()
    {
        if (!LevelManager.ContainsFact (Fact.BowlderRolledOut) &&
            LevelManager.ContainsFact (Fact.BowlderReleased) &&
            !TimeManager.partialPause.On) {
            // Only x is overridden, to 6 units per second; y keeps what gravity gives it, and
            // nothing is forced during the partial pause.
            GetComponent<Rigidbody2D> ().velocity = new Vector2 (6.0F,
                GetComponent<Rigidbody2D> ().velocity.y);
        }

        // The sound plays only while the speed is above 0.1.
        Sound (GetComponent<Rigidbody2D> ().velocity.magnitude > 0.1F);
    }

    void OnCollisionEnter2D (Collision2D coll)
    {
        if (coll.gameObject == SceneManager.viking && !LevelManager.ContainsFact (Fact.BowlderRolledOut)) {
            // Ignoring the viking after the hit keeps later contacts from starting the death
            // again.
            collider.IgnoreCollision (SceneManager.viking, true);
            SceneManager.vikingDeath.Die (StoryEventName.Bowlder);
        }
    }

    void OnTriggerEnter2D (Collider2D coll)
    {
        if (coll.gameObject == bowlderDestination) {
            LevelManager.SetFact (Fact.BowlderRolledOut, true);
            animator.SetTrigger (MELT_ANIMATOR_TRIGGER);
        }
    }
}
