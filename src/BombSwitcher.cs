/*
 * Extends the base switch so that only a Successful activation fires the inspector OnSwitch event
 * and then drops the linked wooden bomb; every result is passed back unchanged.
 */
using UnityEngine;
using UnityEngine.Events;
using HoraceEngine;

public class BombSwitcher : Switcher
{
   public WoodenBomb bomb;
   public UnityEvent OnSwitch;

   protected override ActivationResult ActivateInternal()
   {
      ActivationResult result = base.ActivateInternal();

      if (result == ActivationResult.Successful)
      {
         OnSwitch.Invoke();
         bomb.Drop();
      }

      return result;
   }
}
