using UnityEngine;

public class BellTower : MonoBehaviour
{
	private Bell bell;

	// Use this for initialization
	void Awake()
	{
		// Knoll is called by name from an animation event, so it needs no callers in code.
		bell = GetComponentInChildren<Bell>();
	}

	private void Knoll()
	{
		bell.Knoll();
	}
}
