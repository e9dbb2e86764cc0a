/*
 * A command that passes the quest and the add flag, true by default, to QuestManager, then
 * continues.
 */
using UnityEngine;

public class ManageQuestCommand : CommandAction {
	public QuestName quest;
	public bool addNewQuest = true;
	protected override void DoInternal (System.Action then) {
		QuestManager.ManageQuest(quest, addNewQuest);
		then ();
	}
}
