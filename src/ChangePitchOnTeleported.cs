using UnityEngine;

/// <summary>
/// Portal sounds different in portal 3 of level 3
/// </summary>
public class ChangePitchOnTeleported : MonoBehaviour
{
	public AudioSource source;
	public float pitch = 1;

	private void Awake()
	{
		// Needs a PortalGate on the same object; the pitch changes on each teleport and stays.
		GetComponent<PortalGate>().onTeleported += Switch;
	}

	private void Switch()
	{
		source.pitch = pitch;
	}
}
