/*
 * Makes a barrel that opens once. The first activation plays Open, marks the state opened and
 * records BarrelOpened, and later activations return Failed. Predict reports the same outcome from
 * the saved flag.
 */
using UnityEngine;
using HoraceEngine;

public class CaptainBarrel : ActivatableObject
{
   [SerializeField] Animator animator;

   const string OPEN_ANIMATOR_TRIGGER = "Open";

   State state = new State();

   protected override ActivationResult ActivateInternal()
   {
      // Because the opened flag is saved in state, a restored barrel stays open and can't be
      // reopened.
      if (!state.isOpened)
      {
         animator.SetTrigger(OPEN_ANIMATOR_TRIGGER);

         state.isOpened = true;
         LevelManager.SetFact(Fact.BarrelOpened);
         return ActivationResult.Successful;
      }
      return ActivationResult.Failed;
   }

   public override ActivationResult Predict()
   {
      if (!state.isOpened)
      {
         return ActivationResult.Successful;
      }
      return ActivationResult.Failed;
   }

   protected override void LoadFromState(ScriptState scriptState)
   {
      state = scriptState as State;
   }

   public override ScriptState SaveToState()
   {
      return state;
   }

   [System.Serializable]
   class State : ScriptState
   {
      public bool isOpened;
   }
}
