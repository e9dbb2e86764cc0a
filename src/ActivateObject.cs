using UnityEngine;

// ReSharper disable once CheckNamespace

/// <summary>
/// Ability component for activating objects
/// </summary>
public class ActivateObject : Ability
{
	/// <summary>
	/// Does nothing when the ability is disabled or the object has no Activatable.
	/// </summary>
	public void Use(GameObject itemObject)
	{
		if (!enabled)
		{
			return;
		}

		Activatable activatable = itemObject.GetComponent<Activatable>();
		if (activatable == null)
		{
			return;
		}

		// The hero is stopped before the object acts on it.
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		activatable.Activate();
	}
}
