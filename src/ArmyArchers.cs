/*
 * Provokes the archers: sets the animator's Provoked flag, records the fire fact, then swaps the
 * armies quest for the ice sword quest.
 */
using UnityEngine;

public class ArmyArchers : MonoBehaviour
{
	public void StartAttackPlayer()
	{
		base.GetComponent<Animator>().SetBool("Provoked", true);
		LevelManager.SetFact(Fact.ArchersStartFire, true, false, null);
		QuestManager.CompleteQuestWithName(QuestName.AttractArmies);
		QuestManager.AddQuest(QuestName.GetIceSword);
	}
}
