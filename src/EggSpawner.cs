/*
 * Places a pooled egg at this transform's position and rotation on Start and whenever an egg asks
 * for a respawn, unless EggFound is already set.
 */
using UnityEngine;

public class EggSpawner : DieWithGloryScript
{
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		SpawnEgg();
	}

	public void SpawnEgg()
	{
		if (LevelManager.ContainsFact(Fact.EggFound))
			return;

		GameObject egg = PoolManager.GetGameObject("Environment/Level3/Egg");
		// Init makes a reused pooled egg kinematic again before it is positioned.
		egg.GetComponent<Egg>().Init();
		egg.transform.position = transform.position;
		egg.transform.rotation = transform.rotation;
	}
}
