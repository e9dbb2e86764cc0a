/*
 * Switches its CameraOffer's value setter on in Show and off in Hide; subclasses extend both.
 */
using UnityEngine;

public class FallingPlace : MonoBehaviour
{
	private CameraOffer cameraOffer;

	// Use this for initialization
	void Awake()
	{
		cameraOffer = GetComponent<CameraOffer>();
	}

	public virtual void Show()
	{
		cameraOffer.valueSetter.Active = true;
	}

	public virtual void Hide()
	{
		cameraOffer.valueSetter.Active = false;
	}
}
