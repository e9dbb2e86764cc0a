using UnityEngine;

/// <summary>
/// Sets the fact only once condition is already known; Fact.None means no condition.
/// </summary>
public class ConditionalFactTrigger : FactTrigger {
	public Fact condition;

	protected override void OnTriggerEnter2D(Collider2D col)
	{
		if (condition == Fact.None || LevelManager.ContainsFact(condition))
		{
			base.OnTriggerEnter2D(col);
		}
	}
}
