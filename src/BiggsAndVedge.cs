/*
 * Runs a pair of characters whose dialog advances through level facts. The stages are the engine
 * dialog, which adds the FindValve quest, until ValveDialog_2 exists; then the valve story until
 * ValveFounded exists; then a one-time gears dialog that gives a gear. Predict walks the same
 * checks without side effects, so the interaction hint matches the branch that would run. Kill
 * plays the death trigger on both animators and records BiggsAndWedgeDead.
 */
using UnityEngine;

public class BiggsAndVedge : ActivatableObject
{
   [SerializeField] Animator biggsAnimator;
   [SerializeField] Animator vedgeAnimator;

   const string DIALOG_ENGINE = "aborigEngine";
   const string DIALOG_VALVE_STORY = "aborigValveStory";
   protected const string DIALOG_GEARS = "aborigGears";
   /// <summary>
   /// Hashed once so each SetTrigger call reuses the integer id.
   /// </summary>
   readonly int DIE_ANIMATOR_TRIGGER = Animator.StringToHash("Die");

   /// <summary>
   /// Protected so subclasses share the gearsGiven flag and have it saved through SaveToState.
   /// </summary>
   protected State state = new State();

   protected override void LoadFromState(ScriptState scriptState)
   {
      state = scriptState as State;
   }

   public override ScriptState SaveToState()
   {
      return state;
   }

   protected override ActivationResult ActivateInternal()
   {
      // This method never sets ValveDialog_2, so this first stage repeats on every activation
      // until that fact comes from elsewhere.
      if (!LevelManager.ContainsFact(Fact.ValveDialog_2))
      {
         DialogManager.RunDialog(DIALOG_ENGINE);

         // The smile plays only on the first pass, because ValveDialog_1 is set right after.
         if (!LevelManager.ContainsFact(Fact.ValveDialog_1))
         {
            SceneManager.vikingControl.SmileAfterDialog();
         }

         LevelManager.SetFact(Fact.ValveDialog_1);
         QuestManager.AddQuest(QuestName.FindValve);

         return ActivationResult.SecondaryDialog;
      }

      if (!LevelManager.ContainsFact(Fact.ValveFounded))
      {
         DialogManager.RunDialog(DIALOG_VALVE_STORY);

         // Same first-time-only smile, guarded by ValveDialog_3, which is set just below.
         if (!LevelManager.ContainsFact(Fact.ValveDialog_3))
         {
            SceneManager.vikingControl.SmileAfterDialog();
         }

         LevelManager.SetFact(Fact.ValveDialog_3);

         return ActivationResult.Dialog;
      }

      if (!state.gearsGiven)
      {
         // The gear is given and the flag set only inside the result callback, so they happen when
         // the dialog reports a result.
         DialogManager.RunDialog(DIALOG_GEARS, (res) =>
         {
            state.gearsGiven = true;
            SceneManager.inventory.Pick(ItemName.GEAR);
           SceneManager.vikingControl.SmileAfterDialog();
         });
      }

      // Reached both after the gears dialog is started and once gears were already given.
      return ActivationResult.Failed;
   }

   public override ActivationResult Predict()
   {
      if (!LevelManager.ContainsFact(Fact.ValveDialog_2))
      {
         return ActivationResult.SecondaryDialog;
      }

      if (!LevelManager.ContainsFact(Fact.ValveFounded))
      {
         return ActivationResult.Dialog;
      }

      if (!state.gearsGiven)
      {
         return ActivationResult.Dialog;
      }

      return ActivationResult.Failed;
   }

   [ContextMenu("Kill")]
   public void Kill()
   {
      biggsAnimator.SetTrigger(DIE_ANIMATOR_TRIGGER);
      vedgeAnimator.SetTrigger(DIE_ANIMATOR_TRIGGER);
      LevelManager.SetFact(Fact.BiggsAndWedgeDead);
   }

   [System.Serializable]
   protected class State : ScriptState
   {
      public bool gearsGiven;
   }
}
