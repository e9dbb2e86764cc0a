using UnityEngine;

/// <summary>
/// Сцена с пчелами, которые должны напугать женерала и принцессу
/// </summary>
public class BeesFrightenGreenKnightArea : MonoBehaviour
{
	private GreenKnightVar2 greenKnight;
	private MushroomPrincessVar2 princess;

	/// <summary>
	/// Both are looked up once; Frighten needs one of each in the scene.
	/// </summary>
	private void Awake()
	{
		greenKnight = FindObjectOfType<GreenKnightVar2>();
		princess = FindObjectOfType<MushroomPrincessVar2>();
	}

	public void Frighten()
	{
		greenKnight.Frighten();
		princess.Frighten();
	}
}
