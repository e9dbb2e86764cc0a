/*
 * Runs the bard's two conversations. The first can hand over the battery on the threat answer or
 * start the strings quest, and the repeat one can hand over the battery or trade strings for it.
 * The saved State and the GetBatteryFromBard level fact together shut the bard off once the
 * battery is gone or the threat path was taken. Predict repeats ActivateInternal's guards to
 * report an expected outcome without side effects. Each dialog gets a result callback that updates
 * state, inventory and facts, plus a further callback that checks the BardLike or BardDislike
 * story event.
 */
using System;
using UnityEngine;

// Трибадур в треугольной зоне
public class BardLevel3 : ActivatableNPC
{
	/// <summary>
	/// Its Talk bool is switched on before each dialog and off again in that dialog's result
	/// callback.
	/// </summary>
	[SerializeField] private Animator animator;
	private const string TALK_ANIMATOR_BOOL = "Talk";

	/// <summary>
	/// SaveToState hands out this same instance, so changes made later inside dialog callbacks end
	/// up in the saved data.
	/// </summary>
	State state = new State();
	[Serializable]
	public class State : ScriptState
	{
		public bool questGiven;
		public bool rememberedThreat;
		public bool hasStrings;
		public bool hasBattery = true;
	}

	public override ScriptState SaveToState() { return state; }
	protected override void LoadFromState(ScriptState scriptState)
	{
		// The as cast gives null for any other ScriptState subtype, and the next access to state
		// would then throw.
		state = (scriptState as State);
	}

	protected override ActivationResult ActivateInternal()
	{
		// The battery can come from either dialog, so the fact check blocks a repeat even when
		// rememberedThreat is false, as after a strings trade.
		if (state.rememberedThreat || LevelManager.ContainsFact(Fact.GetBatteryFromBard))
		{
			return ActivationResult.Failed;
		}

		// Диалог без квеста
		if (!state.questGiven)
		{
			animator.SetBool(TALK_ANIMATOR_BOOL, true);
			SceneManager.Dialogs.script.many("bardAgainstPlayer",
				result =>
				{
					animator.SetBool(TALK_ANIMATOR_BOOL, false);
					// Вспомнить угрозу, но дать струны
					if (result == "remember threat but give strings")
					{
						state.rememberedThreat = true;
						state.hasBattery = false;
						SceneManager.inventory.Pick(ItemName.BATTERY);
						SceneManager.vikingControl.SmileAfterDialog();
						LevelManager.SetFact(Fact.GetBatteryFromBard);
					}
					// Принять квест на струны
					else if (result == "give strings quest")
					{
						LevelManager.SetFact(Fact.QuestFindStrings);
						QuestManager.AddQuest(QuestName.FindStrings);
					}
				},
				null,
				() =>
				{
					// The threat answer sets rememberedThreat, so only that path checks
					// BardDislike here.
					if (state.rememberedThreat)
						Singleton<LevelManager>.Instance.CheckDeclaredEvent(
							TriggerName.Bard, StoryEventName.BardDislike, Fail.BARD_LIKE
						);
				}
			);
			// questGiven is set straight after starting the dialog, not in a callback, so the next
			// activation uses the repeat dialog whatever answer was picked.
			state.questGiven = true;
		}

		// Повторный диалог
		else
		{
			animator.SetBool(TALK_ANIMATOR_BOOL, true);
			SceneManager.Dialogs.script.many("bardQuestRunning",
				result =>
				{
					animator.SetBool(TALK_ANIMATOR_BOOL, false);
					// Вспомнить угрозу и дать струны
					if (result == "remember threat but give strings")
					{
						state.rememberedThreat = true;
						SceneManager.inventory.Pick(ItemName.BATTERY);
						SceneManager.vikingControl.SmileAfterDialog();
						LevelManager.SetFact(Fact.GetBatteryFromBard);
					}
					// Обменять струны на аккамуляторы
					if (result == "exchange strings to batteries")
					{
						// The strings are spent before the battery is added, and hasStrings
						// records the trade for the BardLike check below.
						SceneManager.inventory.Spend(ItemName.STRINGS);
						SceneManager.inventory.Pick(ItemName.BATTERY);
						SceneManager.vikingControl.SmileAfterDialog();
						state.hasBattery = false;
						state.hasStrings = true;
						LevelManager.SetFact(Fact.GetBatteryFromBard);
					}
				},
				null,
				() =>
				{
					// The two checks are independent, and each runs only for the path that set its
					// flag.
					if (state.hasStrings)
						Singleton<LevelManager>.Instance.CheckDeclaredEvent(
							TriggerName.Bard, StoryEventName.BardLike, Fail.BARD_DISLIKE
						);
					if (state.rememberedThreat)
						Singleton<LevelManager>.Instance.CheckDeclaredEvent(
							TriggerName.Bard, StoryEventName.BardDislike, Fail.BARD_LIKE
						);
				}
			);
		}

		// Set after either branch's dialog is started, so every activation that passes the first
		// guard records the talk.
		LevelManager.SetFact(Fact.TalkWithBard);
		return ActivationResult.Successful;
	}

	/// <summary>
	/// Example: with the quest already given and no strings carried, this skips the first two
	/// returns and gives Dialog.
	/// </summary>
	public override ActivationResult Predict()
	{
		if (state.rememberedThreat || LevelManager.ContainsFact(Fact.GetBatteryFromBard))
			return ActivationResult.Failed;

		if (!state.questGiven)
			return ActivationResult.PartialSuccess;

		if (SceneManager.inventory.Contains(ItemName.STRINGS))
			return ActivationResult.Successful;

		return ActivationResult.Dialog;
	}
}
