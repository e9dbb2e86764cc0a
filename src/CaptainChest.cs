/*
 * Handles a chest opened with the captain's key. With the key in inventory, activation spends it
 * and marks the chest empty. Without it, activation runs the closed-chest dialog and may add the
 * open-the-chest quest, depending on the Jabberwocky trigger.
 */
using UnityEngine;

public class CaptainChest : ActivatableObject
{
   bool isEmpty;

   private const string CHEST_DIALOGUE_KEY = "chestClosed";

   protected override ActivationResult ActivateInternal()
   {
      if (SceneManager.inventory.Contains(ItemName.CAPTAIN_KEY))
      {
         // The chest is marked empty right away, so Predict reports Failed from then on.
         SceneManager.inventory.Spend(ItemName.CAPTAIN_KEY, true);
         isEmpty = true;
         return ActivationResult.Successful;
      }

      SceneManager.Dialogs.script.many(CHEST_DIALOGUE_KEY);

      StoryEventName jabberwockyBehaviour = LevelManager.Instance.GetTriggerValue(TriggerName.Jabberwocky);
      // The open-the-chest quest is added only when the Jabberwocky trigger is
      // HerbivorousJabberWocky or None (never set).
      if (jabberwockyBehaviour == StoryEventName.HerbivorousJabberWocky || jabberwockyBehaviour == StoryEventName.None)
      {
         LevelManager.SetFact(Fact.FoundCaptainChest);
         QuestManager.AddQuest(QuestName.FindWayToOpenChest);
      }

      return ActivationResult.Dialog;
   }

   public override ActivationResult Predict()
   {
      // The key is checked only while the chest isn't empty; the outcome is Successful with a key
      // and Dialog without one.
      if (!isEmpty)
      {
         if (SceneManager.inventory.Contains(ItemName.CAPTAIN_KEY))
         {
            return ActivationResult.Successful;
         }
         else
         {
            return ActivationResult.Dialog;
         }
      }

      return ActivationResult.Failed;
   }

   protected override void LoadFromState(ScriptState scriptState)
   {
      State state = scriptState as State;
      // A null or mismatched state leaves the current isEmpty value as it is.
      if (state != null)
      {
         isEmpty = state.isEmpty;
      }
   }

   public override ScriptState SaveToState()
   {
      // A new State is built on each save, so later changes to the field don't alter a state
      // already handed out.
      return new State
      {
         isEmpty = this.isEmpty
      };
   }

   [System.Serializable]
   class State : ScriptState
   {
      public bool isEmpty;
   }
}
