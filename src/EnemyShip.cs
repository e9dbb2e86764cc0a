/*
 * Controls the enemy ship during the battle. Its damage stage comes from the FirstShipAttack,
 * SecondShipAttack and ThirdShipAttack facts, or from a dragon hit, and is pushed into the
 * animator's IdleState integer. Attack runs one delayed attack coroutine at a time. The coroutine
 * picks the next target from those facts, fires the matching inspector event, and calls
 * TryToDestroy on that target a second later. The damage stage and render layer are saved and
 * restored, and SetToBackground and SetToMidground switch between layer 21 and layer 0.
 */
using UnityEngine;
using HoraceEngine;
using System.Collections;

public class EnemyShip : DieWithGloryScript
{
   public AudioClip[] explosionSounds;
   public AudioClip destroyingSound;

   public ShipAttackTarget firstTarget;
   public ShipAttackTarget secondTarget;
   public ShipAttackTarget thirdTarget;

   public SmoothWayPointWalker walker;
   public Animator animator;

   [SerializeField] Animator shellsAnimator;
   [SerializeField] UnityEngine.Events.UnityEvent OnFirstAttack;
   [SerializeField] UnityEngine.Events.UnityEvent OnSecondAttack;
   [SerializeField] UnityEngine.Events.UnityEvent OnBottomAttack;
   [SerializeField] UnityEngine.Events.UnityEvent OnThirdAttack;

   const string IDLE_ANIMATOR_INT = "IdleState";
   const string SHOT_ANIMATOR_TRIGGER = "Shot";
   const string DRAGON_ANIMATOR_BOOL = "DragonAttack";

   const int BACKGROUND_SHADOW_LAYER = 21;
   const int DEFAULT_LAYER = 0;

   /// <summary>
   /// Kept so a pending attack can be stopped by a restart or by InterruptCurrentAttack.
   /// </summary>
   IEnumerator attackRoutine;

   ShipState shipState;

   protected override void LoadFromState(ScriptState scriptState)
   {
      State state = scriptState as State;

      if (state != null)
      {
         shipState = state.shipState;
         // Restores the render layer, so a ship saved in the background comes back there.
         transform.SetLayer(state.layer);
      }
   }

   public override ScriptState SaveToState()
   {
      return new State
      {
         shipState = shipState,
         layer = gameObject.layer
      };
   }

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

   void RespondToFact(Fact fact)
   {
      switch (fact)
      {
         case Fact.FirstShipAttack:
            shipState = ShipState.IDLE_DAMAGE_1;
            // The enum is cast to int for the animator: NONE is 0, so IDLE_DAMAGE_1 is 2,
            // IDLE_DAMAGE_2 is 3 and IDLE_DAMAGE_3 is 4, and reordering the enum changes these
            // values.
            animator.SetInteger(IDLE_ANIMATOR_INT, (int)shipState);
            break;

         case Fact.SecondShipAttack:
            shipState = ShipState.IDLE_DAMAGE_2;
            animator.SetInteger(IDLE_ANIMATOR_INT, (int)shipState);
            break;

         case Fact.ThirdShipAttack:
            shipState = ShipState.IDLE_DAMAGE_3;
            animator.SetInteger(IDLE_ANIMATOR_INT, (int)shipState);
            break;
      }
   }

   public void StartFlying()
   {
      walker.StartWalk();
   }

   public void Attack(float timer)
   {
      // Stopping the previous routine means a second call restarts the countdown instead of
      // queuing a second attack.
      if (attackRoutine != null)
      {
         StopCoroutine(attackRoutine);
      }

      attackRoutine = AttackRoutine(timer);
      StartCoroutine(attackRoutine);
   }

   /// <summary>
   /// Public iterator: a caller must start it with StartCoroutine, because calling it alone runs
   /// nothing. The shells fire at once, the facts are checked from latest to earliest, and the
   /// matching target's damage is shown 1.5 seconds after its event.
   /// </summary>
   public IEnumerator DemonstrativeAttack()
   {
      shellsAnimator.SetTrigger(SHOT_ANIMATOR_TRIGGER);

      if (LevelManager.ContainsFact(Fact.SecondShipAttack))
      {
         OnBottomAttack.Invoke();
         yield return new WaitForSeconds(1.5f);

         thirdTarget.ShowShipDamageRoutine();
      }
      else if (LevelManager.ContainsFact(Fact.FirstShipAttack))
      {
         OnSecondAttack.Invoke();
         yield return new WaitForSeconds(1.5f);

         secondTarget.ShowShipDamageRoutine();
      }
      else
      {
         OnFirstAttack.Invoke();
         yield return new WaitForSeconds(1.5f);

         firstTarget.ShowShipDamageRoutine();

      }
   }

   /// <summary>
   /// True moves the ship to the third damage stage and records ThirdShipAttack. The DragonAttack
   /// bool is set either way, so false clears the dragon pose without changing the damage stage.
   /// </summary>
   public void DamageByDragon(bool damage)
   {
      if (damage)
      {
         shipState = ShipState.IDLE_DAMAGE_3;
         animator.SetInteger(IDLE_ANIMATOR_INT, (int)shipState);
         LevelManager.SetFact(Fact.ThirdShipAttack);
      }
      animator.SetBool(DRAGON_ANIMATOR_BOOL, damage);

   }

   IEnumerator AttackRoutine(float timer)
   {
      yield return new WaitForSeconds(timer);

      // With no FirstShipAttack the first target is hit; with FirstShipAttack but no
      // SecondShipAttack, the second; with both, the third. Each event fires one second before its
      // TryToDestroy call.
      if (LevelManager.ContainsFact(Fact.FirstShipAttack))
      {
         if (LevelManager.ContainsFact(Fact.SecondShipAttack))
         {
            OnThirdAttack.Invoke();

            yield return new WaitForSeconds(1.0f);

            thirdTarget.TryToDestroy();
         }
         else
         {
            OnSecondAttack.Invoke();

            yield return new WaitForSeconds(1.0f);

            secondTarget.TryToDestroy();
         }
      }
      else
      {
         OnFirstAttack.Invoke();

         yield return new WaitForSeconds(1.0f);

         firstTarget.TryToDestroy();
      }
   }

   public void InterruptCurrentAttack()
   {
      Debug.Log("Interrupt current attack");

      // Stops a pending or running attack; the stored enumerator is kept.
      if (attackRoutine != null)
      {
         StopCoroutine(attackRoutine);
      }
   }

   public void SetToBackground()
   {
      transform.SetLayer(BACKGROUND_SHADOW_LAYER);
   }

   public void SetToMidground()
   {
      transform.SetLayer(DEFAULT_LAYER);
   }

   /// <summary>
   /// The order sets the integer values sent to the animator, as traced where FirstShipAttack is
   /// handled.
   /// </summary>
   enum ShipState
   {
      NONE,
      IDLE_NORMAL,
      IDLE_DAMAGE_1,
      IDLE_DAMAGE_2,
      IDLE_DAMAGE_3
   }

   [System.Serializable]
   class State : ScriptState
   {
      public ShipState shipState;
      public int layer;
   }
}
