/*
 * Lets this potion make the viking bodiless for a while, but only if the SigurdInvisible fact is
 * not already set. Activating it hides the potion's mesh and plays the potion animation through
 * ShowActivity. The final callback of that animation calls BecomeBodiless with the chosen
 * duration, shows the mesh again and selects a weapon. The saved isUsing flag stays set for the
 * whole animation, so Predict refuses a second use and a reload hides the mesh.
 */
using UnityEngine;

public class GhostPotion : ItemInitScript
{
    public float standartPotionDuration = 16f;
    public float shortPotionDuration = 8f;
    /// <summary>
    /// LoadFromState replaces this object and SaveToState returns it, so the saved state and the
    /// live state are the same object.
    /// </summary>
    private State state = new State();

    [System.Serializable]
    private class State : ScriptState
    {
        public bool isUsing = false;
    }

    protected override ActivationResult ActivateInternal()
    {
        if (!LevelManager.ContainsFact(Fact.SigurdInvisible))
        {
            state.isUsing = true;

            float currentDuration = 0f;
            // Example: if BowlderLeverSwitched is set, the effect lasts shortPotionDuration (8 by
            // default); otherwise it lasts standartPotionDuration (16).
            if (LevelManager.ContainsFact(Fact.BowlderLeverSwitched)) currentDuration = shortPotionDuration;
            else currentDuration = standartPotionDuration;

            SceneManager.inventory.HandleAnimationItems (true, new [] { ItemName.GHOST_POTION });

            StartCoroutine (
                ShowActivity (
                    null,
                    () =>
                    {
                        GetComponentInChildren<MeshRenderer>().enabled = false;
                    },
                    ItemName.GHOST_POTION,
                    null,
                    () =>
                    {
                        SceneManager.vikingControl.BecomeBodiless (currentDuration);
                        GetComponentInChildren<MeshRenderer>().enabled = true;
                        state.isUsing = false;

                        SceneManager.inventory.DeselectAnimationItems ();
                        SceneManager.inventory.SelectAnyWeapon ();
                    }
                )
            );
            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        // Prediction checks more than ActivateInternal does: it also needs WallCoverOpened and no
        // use already in progress.
        if (!LevelManager.ContainsFact(Fact.SigurdInvisible) && LevelManager.ContainsFact(Fact.WallCoverOpened) && !state.isUsing) return ActivationResult.Successful;
        return ActivationResult.Failed;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);

        state = scriptState as State;

        // Visibility comes from isUsing, so a potion saved during use loads with its mesh hidden.
        GetComponentInChildren<MeshRenderer>().enabled = !state.isUsing;
    }

    public override ScriptState SaveToState()
    {
        base.SaveToState();
        return state;
    }
}
