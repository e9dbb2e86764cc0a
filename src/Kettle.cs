/*
 * Tar kettle that calls the scene's tar spawner through a tarCooldown-second cooldown, tried each
 * frame while the viking is on the rope and the onTopOfRope cooldown is not ready. That cooldown
 * restarts on every physics step the viking stays in this trigger.
 */
using UnityEngine;

public class Kettle : DieWithGloryScript
{
	TarSpawner tarSpawner;
	public float tarCooldown = 5;
	Cooldown spawnTar;
	Cooldown onTopOfRope = new Cooldown(0.5f);

	public string state = string.Empty;

	public Kettle()
	{
	}
	
	public override ScriptState SaveToState()
	{
		return base.SaveToState();
	}

	protected override void LoadFromState(ScriptState scriptState)
	{
		onTopOfRope.BreakCooldown();
		// Init replaces the spawn cooldown, so a load also restarts the tar timer.
		Init();
	}

	public override void Awake()
	{
		tarSpawner = GameObject.Find("spn_TarSpawner").GetComponent<TarSpawner>();
		Init();
	}

	void Init()
	{
		// The cooldown is built with PourTar as its action, so each successful Try spawns tar.
		spawnTar = new Cooldown(tarCooldown, PourTar);
	}

	bool isWorking()
	{
		return SceneManager.ropeControl.onRope && !onTopOfRope.Ready();
	}

	void Update()
	{
		if (isWorking())
		{
			spawnTar.Try();
		}
	}

	void OnTriggerStay2D(Collider2D other)
	{

		if (other.gameObject == SceneManager.viking)
		{
			onTopOfRope.StartCooldown();
		}
	}

	private void PourTar()
	{
		tarSpawner.SpawnTar();
	}

}
