/*
 * Switcher that locks the viking's controls for the length of its lever activity and then unlocks
 * them.
 */
using UnityEngine;

public class DoorSwitcher : Switcher
{
    protected override ActivationResult ActivateInternal()
    {
        SceneManager.vikingControl.LockControlsBy(this);

        // The activity runs as a coroutine: base activation and the sound run in its action
        // callback, and Successful is returned before the activity ends.
        StartCoroutine(ShowActivity(null, null, ItemName.SWITCHER, () =>
        {
            base.ActivateInternal();
            GetComponent<AudioSource>().Play();
        }, () =>
        {
            SceneManager.vikingControl.UnlockControls(this);
        }, null));

        return ActivationResult.Successful;
    }

    protected override void LeverFinishedSwitching()
    {
        base.LeverFinishedSwitching();
        // Records that the lever finished switching.
        LevelManager.SetFact(Fact.DoorLeverSwitched, true);
    }
}
