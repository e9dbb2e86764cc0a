/*
 * Replaces the base dialog chain with a net-gun variant. Until QuestNetGunDone exists, each talk
 * sets QuestNetGun_1 and runs the net quest dialog. Next comes the pipe dialog until PipeFounded
 * exists, and then the base gears dialog once, with gearsGiven kept in the inherited saved state.
 * Predict repeats the same checks in the same order.
 */
using UnityEngine;

public class BiggsAndVedgeVar3 : BiggsAndVedge
{
   const string PIPE_DIALOG = "aborigEnginePipe";
   const string NET_QUEST_DIALOG = "aborigNetQuest";

   protected override ActivationResult ActivateInternal()
   {
      if (!LevelManager.ContainsFact(Fact.QuestNetGunDone))
      {
         LevelManager.SetFact(Fact.QuestNetGun_1);

         DialogManager.RunDialog(NET_QUEST_DIALOG);

         return ActivationResult.Dialog;
      }

      if (!LevelManager.ContainsFact(Fact.PipeFounded))
      {
         DialogManager.RunDialog(PIPE_DIALOG);

         return ActivationResult.SecondaryDialog;
      }

      if (!state.gearsGiven)
      {
         // The gear is picked and the flag set only from the dialog's result callback.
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
      if (!LevelManager.ContainsFact(Fact.QuestNetGunDone))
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
