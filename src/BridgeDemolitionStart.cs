/*
 * Drops the bridge the first time an object named "Meat" hits it, and saves and restores that
 * state. Demolish makes this rigidbody dynamic and turns off the collider on the object named
 * "BridgeBackground".
 */
using UnityEngine;
using System;

public class BridgeDemolitionStart : DieWithGloryScript {


	GameObject bridgeCollider;

	bool demolished;


	public override void Start () {
		// Demolish uses bridgeCollider, so this lookup has to happen before Demolish can run.
		bridgeCollider = GameObject.Find( "BridgeBackground" );
		base.Start();
	}
	
	#region Script State
	
	[Serializable]
	public class BridgeDemolitionState : ScriptState
	{
		public bool demolished;
	}
	
	protected override void LoadFromState(ScriptState scriptState)
	{
		var state = scriptState as BridgeDemolitionState;
		
		demolished = state.demolished;
		// Reapplies the physics and collider settings as well as the flag, so a loaded bridge
		// matches its saved state.
		Demolish(demolished);
	}
	
	public override ScriptState SaveToState()
	{
		return new BridgeDemolitionState()
		{
			demolished = demolished
		};
	}
	
	#endregion


	void OnCollisionEnter2D(Collision2D coll)
	{
		// Ignored once demolished, so the sound plays at most once per demolition.
		if (coll.gameObject.name == "Meat" && !demolished)
		{
			Demolish(true);
			var source = GetComponent<AudioSource>();
			if (source != null)
			{
				source.Play();
			}
		}
	}

	void Demolish(bool on = true)
	{		
		// On demolish the body stops being kinematic and falls, and the background collider is
		// disabled. Passing false reverses both.
		GetComponent<Rigidbody2D>().isKinematic = !on;
		bridgeCollider.GetComponent<Collider2D>().enabled = !on;

		demolished = on;
	}
}  
