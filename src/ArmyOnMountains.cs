/*
 * Start collects the child archers and bosses and the arrow generator. Fired hits every boss, then
 * waits for dialog to end before a declared story event check. Only if that check passes do the
 * archers attack and the arrows start.
 */
using UnityEngine;

public class ArmyOnMountains : MonoBehaviour
{
	private void Start()
	{
		this.archers = base.GetComponentsInChildren<ArmyArchers>();
		this.bosses = base.GetComponentsInChildren<ArmyBoss>();
		this.arrows = this.arrowsObject.GetComponent<ArrowsGenerator>();
	}

	public void Fired()
	{
		for (int i = 0; i < this.bosses.Length; i++)
		{
			this.bosses[i].GetHittedByRock();
		}
		// Deferred until any running dialog, such as a boss's dead dialog, has finished.
		DialogManager.WaitUntilDialogFinished().Then(delegate
		{
			// When the check returns false, nothing further happens here. The fail value is handed
			// to the check.
			if (LevelManager.Instance.CheckDeclaredEvent(TriggerName.ArmyAttacked, this.armyAttackedStoryEvent, this.fail, true, null))
			{
				for (int j = 0; j < this.archers.Length; j++)
				{
					this.archers[j].StartAttackPlayer();
				}
				this.arrows.InitiateArrows();
			}
		});
	}

	private ArmyArchers[] archers;

	private ArmyBoss[] bosses;

	public GameObject arrowsObject;

	private ArrowsGenerator arrows;

	public StoryEventName armyAttackedStoryEvent;

	public Fail fail;
}
