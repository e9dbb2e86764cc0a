/*
 * Drives a bard NPC that talks to the player. Activation turns the Talk animator flag on, runs one
 * of two dialogs depending on the net-gun quest facts, and turns the flag off in the dialog's
 * completion callback. While enabled it listens to the level's fact events. It also exposes Run
 * and Idle animation triggers and keeps a busy flag in a serializable state object that the save
 * system reads and replaces.
 */
using UnityEngine;

public class BardLevel5Var3 : ActivatableNPC
{
   public Animator animator;
   public WayPointWalker walker;
   public AngryJabberwockyLevel5Var2 jabberwocky;
   public CameraOffer cameraOffer;

   /// <summary>
   /// Created up front so SetBusy works before any saved state is loaded; LoadFromState swaps in
   /// the restored object.
   /// </summary>
   State state = new State();

   private const string PLAY_ANIMATOR_TRIGGER = "Play";
   private const string IDLE_ANIMATOR_TRIGGER = "Idle";
   private const string RUN_ANIMATOR_TRIGGER = "Run";
   private const string TALK_ANIMATOR_BOOL = "Talk";
   private const string CLIMB_ANIMATOR_TRIGGER = "Climb";

   private const string UNFRIENDLY_DIALOG = "bardUnfriendly";
   private const string NET_GUN_DIALOG = "bardNetGun";

   void OnEnable()
   {
      LevelManager.Instance.OnFactDone += RespondToFact;
   }

   void OnDisable()
   {
      // The null check lets the component be disabled when the LevelManager instance is already
      // gone.
      if (LevelManager.Instance != null)
      {
         LevelManager.Instance.OnFactDone -= RespondToFact;
      }
   }

   protected void RespondToFact(Fact fact)
   {

   }

   protected override ActivationResult ActivateInternal()
   {
      animator.SetBool(TALK_ANIMATOR_BOOL, true);

      // The net-gun dialog runs only while QuestNetGun_2 is set and QuestNetGunDone is not, and
      // QuestNetGun_3 is set before the dialog starts.
      if (LevelManager.ContainsFact(Fact.QuestNetGun_2) &&
         !LevelManager.ContainsFact(Fact.QuestNetGunDone))
      {
         LevelManager.SetFact(Fact.QuestNetGun_3);
         // The last argument is run after the dialog ends, so the talking pose lasts as long as
         // the dialog.
         DialogManager.RunDialog(NET_GUN_DIALOG,
            null,
            null,
            () =>
            {
               animator.SetBool(TALK_ANIMATOR_BOOL, false);
            }
         );
         return ActivationResult.Dialog;
      }

      // Every other case falls through to the unfriendly dialog, which also returns Dialog.
      DialogManager.RunDialog(UNFRIENDLY_DIALOG,
         null,
         null,
         () =>
         {
            animator.SetBool(TALK_ANIMATOR_BOOL, false);
         }
      );



      return ActivationResult.Dialog;
   }
   public override ActivationResult Predict()
   {
      // Matches ActivateInternal, which returns Dialog on both branches.
      return ActivationResult.Dialog;
   }
   private void RunDefaultDialog()
   {
      DialogManager.RunDialog(UNFRIENDLY_DIALOG);
   }
   public void Run()
   {
      animator.SetTrigger(RUN_ANIMATOR_TRIGGER);
   }
   public void Idle()
   {
      animator.SetTrigger(IDLE_ANIMATOR_TRIGGER);
   }

   protected override void LoadFromState(ScriptState scriptState)
   {
      state = scriptState as State;
   }
   public override ScriptState SaveToState()
   {
      // Returns the live object, so later SetBusy calls change the instance that was handed out.
      return state;
   }
   public void SetBusy(bool busy)
   {
      state.isBusy = busy;
   }

   [System.Serializable]
   class State : ScriptState
   {
      public bool isBusy;
   }
}
