/*
 * Lever that releases the boulder: while Sigurd is invisible it switches at once, otherwise it
 * locks controls and runs the switcher activity around the switch. When the lever finishes
 * switching, it sets the fact that the boulder mechanism polls.
 */
using UnityEngine;

public class BowlderSwitcher : Switcher
{
   protected override ActivationResult ActivateInternal()
   {
      if (LevelManager.ContainsFact(Fact.SigurdInvisible))
      {
         base.ActivateInternal();
         GetComponent<AudioSource>().Play();
      }
      else
      {
         SceneManager.vikingControl.LockControlsBy(this);
         StartCoroutine(ShowActivity(null, null, ItemName.SWITCHER, delegate
         {
            base.ActivateInternal();
            GetComponent<AudioSource>().Play();
         }, delegate
         {
            SceneManager.vikingControl.UnlockControls(this);
         }));
         
      }

      // Reports success in both branches, even when the switch is still waiting on the activity.
      return ActivationResult.Successful;
   }

	protected override void LeverFinishedSwitching()
	{
		base.LeverFinishedSwitching();
		LevelManager.SetFact(Fact.BowlderLeverSwitched);
	}
}
