/*
 * Replaces the base dialog chain with a bard-quest variant. Until QuestBardNightmare exists, each
 * talk sets QuestAskMelAboutBard and runs the bard quest dialog. Next comes the pipe dialog until
 * PipeFounded exists, and then the base gears dialog once. The gears step reuses the base's
 * protected state, so gearsGiven is saved by the inherited SaveToState. Predict mirrors the same
 * three checks.
 */
using UnityEngine;

public class BiggsAndVedgeVar2 : BiggsAndVedge
{
   const string PIPE_DIALOG = "aborigEnginePipe";
   const string BARD_QUEST_DIALOG = "aborigBardQuest";

   protected override ActivationResult ActivateInternal()
   {
      if (!LevelManager.ContainsFact(Fact.QuestBardNightmare))
      {
         LevelManager.SetFact(Fact.QuestAskMelAboutBard);

         DialogManager.RunDialog(BARD_QUEST_DIALOG);

         return ActivationResult.Dialog;
      }

      if (!LevelManager.ContainsFact(Fact.PipeFounded))
      {
         DialogManager.RunDialog(PIPE_DIALOG);

         return ActivationResult.SecondaryDialog;
      }

      if (!state.gearsGiven)
      {
         // Unlike the base, this step plays no smile and returns Dialog.
         DialogManager.RunDialog(DIALOG_GEARS, (res) =>
         {
            state.gearsGiven = true;
            SceneManager.inventory.Pick(ItemName.GEAR);
         });

         return ActivationResult.Dialog;
      }

      return ActivationResult.Failed;
   }

   public override ActivationResult Predict()
   {
      if (!LevelManager.ContainsFact(Fact.QuestBardNightmare))
      {
         return ActivationResult.Dialog;
      }

      if (!LevelManager.ContainsFact(Fact.PipeFounded))
      {
         return ActivationResult.SecondaryDialog;
      }

      if (!state.gearsGiven)
      {
         return ActivationResult.Dialog;
      }

      return ActivationResult.Failed;
   }
}
