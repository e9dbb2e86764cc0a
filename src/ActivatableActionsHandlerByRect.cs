/*
 * An actions handler that is visible and focused only while the viking's position lies inside an
 * assigned rectangle area.
 */
using UnityEngine;

public class ActivatableActionsHandlerByRect : ActivatableActionsHandlerBase {

	[SerializeField]
	RectBehaviour rect;

	bool playerDetected;

	protected override void Update()
	{
		// The base runs before detection is refreshed, so visibility each frame uses the previous
		// frame's detection.
		base.Update ();

		playerDetected = rect.AreaContains(SceneManager.vikingControl.transform.position);
	}

	protected override bool IsVisible()
	{
		return base.IsVisible () && playerDetected;
	}

	protected override bool Focused()
	{
		return playerDetected;
	}
}
