/*
 * An actions handler whose visibility and focus depend on the viking's horizontal distance.
 */
using UnityEngine;

public class ActivatableActionsHandler : ActivatableActionsHandlerBase {

	public float distanceToShow = 2f;
	protected bool Close () {
		// Only x is compared. For example, with distanceToShow 2, handler x 5 and viking x 6.5,
		// the gap is 1.5, so Close is true.
		return Mathf.Abs(transform.position.x - SceneManager.viking.transform.position.x) < distanceToShow;
	}

	protected override bool IsVisible()
	{
		return base.IsVisible() && Close();
	}

	protected override bool Focused()
	{
		return Close();
	}
}
