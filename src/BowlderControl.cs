/*
 * Drives the rolling boulder: between the released and rolled-out facts, Update forces its
 * horizontal speed, and a rolling sound plays while it moves. Touching the viking before it rolls
 * out kills him, and reaching the destination trigger ends the roll.
 */
using UnityEngine;

public class BowlderControl : DieWithGloryScript
{
	public GameObject bowlderDestination;
	public float KickForce = 1000000;
   private AudioSource sound;
   private Collider2D collider;
   public override void Awake() {
      base.Awake();
      sound = GetComponent<AudioSource>();
      collider = GetComponent<Collider2D>();
   }

	public override void Start()
	{
		base.Start();
		// Lets the boulder pass through these three edge colliders; if any named object is missing
		// from the scene, Find returns null and this line throws.
		Physics2D.IgnoreCollision(collider, GameObject.Find("LavaLimiterWall").GetComponent<EdgeCollider2D>());
		Physics2D.IgnoreCollision(collider, GameObject.Find("BridgeToPlatform").GetComponent<EdgeCollider2D>());
		Physics2D.IgnoreCollision(collider, GameObject.Find("BridgeWall").GetComponent<EdgeCollider2D>());
	}

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);
		// Restoring a state turns collision with the viking back on, undoing the ignore set when
		// the boulder last killed him.
		collider.IgnoreCollision(SceneManager.viking, false);
    }

    private void Sound(bool on = true)
   {
      // Acts only on a change, so calling this every frame does not restart the clip.
      if (sound.isPlaying == on)
         return;
      if (on)
         sound.Play();
      else
         sound.Stop();
   }

	void Update () 
	{
		if (!LevelManager.ContainsFact(Fact.BowlderRolledOut) && LevelManager.ContainsFact(Fact.BowlderReleased) && !TimeManager.partialPause.On)
		{
			// Keeps the vertical velocity from physics and pins the horizontal speed to 6 each
			// frame; partial pause skips this step.
			GetComponent<Rigidbody2D>().velocity = new Vector2(6, GetComponent<Rigidbody2D>().velocity.y);
		}
      Sound(GetComponent<Rigidbody2D>().velocity.magnitude > 0.1f);
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject == SceneManager.viking && !LevelManager.ContainsFact(Fact.BowlderRolledOut))
		{
         // Ignoring the viking after the hit keeps further contacts from calling Die again while
         // the death runs.
         collider.IgnoreCollision(SceneManager.viking, true);
			SceneManager.vikingDeath.Die(StoryEventName.Bowlder);
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject == bowlderDestination)
		{
			LevelManager.SetFact(Fact.BowlderRolledOut, true);
		}
	}
}
