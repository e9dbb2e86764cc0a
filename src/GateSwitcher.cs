/*
 * Drives a lever that opens a gate once it has power, choosing the outcome of each activation from
 * the inventory, level facts and two inspector flags. ActivateInternal checks its cases in a fixed
 * order and acts on the first one that matches. Predict repeats the same checks without side
 * effects, so callers can learn the outcome in advance. The saved State records whether the lever
 * was thrown and whether this lever already gave its explanation; once switched is set, both
 * methods return Failed and Ready turns false.
 */
using UnityEngine;

public class GateSwitcher : Switcher
{
    [System.Serializable]
    public class State: ScriptState
    {
        /// <summary>
        /// Set only inside the Switch completion callback, so it stays false while the switching
        /// activity is still playing.
        /// </summary>
        public bool switched;
        /// <summary>
        /// Marks that this particular lever has already run its lever dialog, separately from the
        /// level-wide KnowAboutSwitchers fact.
        /// </summary>
        public bool known;
    }

    /// <summary>
    /// When true, activation switches at once and consumes no item.
    /// </summary>
    public bool hasBattery;
    /// <summary>
    /// Enables both the low-battery portal branch and the electricity-hit branch of activation.
    /// </summary>
    public bool withPortal;

    public Gate gate;
    public State state = new State();

    public override ScriptState SaveToState()
    {
        return state;
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;
    }

    protected override void Switch()
    {
        // Controls are locked before the coroutine starts and released only by the second
        // delegate, so the player cannot act while the switcher activity runs.
        SceneManager.vikingControl.LockControlsBy(this);
        StartCoroutine(ShowActivity(null, null, ItemName.SWITCHER, delegate
        {
            base.Switch();
            gate.StartOpening();
            state.switched = true;
        }, delegate 
        {
            SceneManager.vikingControl.UnlockControls(this);
        }));
    }

    protected override ActivationResult ActivateInternal()
    {
        // Predict mirrors this exact case order, so any case added or reordered here must be
        // changed there too, or predictions will differ from real outcomes.
        if (state.switched) 
        {
            return ActivationResult.Failed;
        }

        if (hasBattery) 
        {
            Switch();
            return ActivationResult.Successful;
        }

        if (SceneManager.inventory.Contains(ItemName.BATTERY)) 
        {
            // The battery is spent before any dialog, so it is already gone while the explanation
            // dialog is showing.
            SceneManager.inventory.Spend(ItemName.BATTERY, true);

            // On the first battery use only, Switch waits for the explanation dialog's completion
            // callback. The fact is set right away, so later batteries switch immediately.
            if (!LevelManager.ContainsFact(Fact.KnowAboutFullBattery)) 
            {
                SceneManager.Dialogs.script.many("leverChargedBattery", null, null, delegate {
                    Switch();
                });

                LevelManager.SetFact(Fact.KnowAboutFullBattery);
            }

            else 
            {
                Switch();    
            }

            return ActivationResult.ItemUse;
        }

        // The low battery is not spent here; the dialog ends by turning the viking to face right
        // and opening the portal from the future.
        if (SceneManager.inventory.Contains(ItemName.LOW_BATTERY) && withPortal
            && LevelManager.ContainsFact(Fact.KnowAboutSwitchers)) 
        {
            SceneManager.Dialogs.script.many("leverLowBattery", null, null, delegate
            {
                SceneManager.viking.GetComponent<FacingFlipper>().SetFacing(true);
                FindObjectOfType<TimeMachine>().OpenPortalFromFuture();
            });

            return ActivationResult.AnotherItemUse;
        }

        // With no battery of either kind, a portal lever shocks the viking once per level. The
        // fact is set before the hit so the branch cannot fire again, and a checkpoint is saved
        // first.
        if (withPortal 
            && !SceneManager.inventory.Contains(ItemName.BATTERY) 
            && !SceneManager.inventory.Contains(ItemName.LOW_BATTERY)
            && !LevelManager.ContainsFact(Fact.SigurdKilledByElectricity))
        {
            LevelManager.SetFact(Fact.SigurdKilledByElectricity);
            LevelManager.Instance.OnCheckPoint("before electricity hit");
            SceneManager.vikingControl.HitByElectricity(3f, delegate
            {
                SceneManager.vikingDeath.Die(StoryEventName.GateSwitcherElectricityHit);
            });

            return ActivationResult.PartialSuccess;
        }

        // Example: the fact is already set by another lever but this lever's known flag is false,
        // giving "leverAgain". In every other case the key is "lever", including repeat use of
        // this same lever.
        SceneManager.Dialogs.script.many(
            LevelManager.ContainsFact(Fact.KnowAboutSwitchers) && !state.known ? 
                "leverAgain" : 
                "lever"
        );

        LevelManager.SetFact(Fact.KnowAboutSwitchers);
        state.known = true;
        return ActivationResult.Dialog;
    }

    public override ActivationResult Predict()
    {
        if (state.switched) 
        {
            return ActivationResult.Failed;
        }

        if (hasBattery) 
        {
            return ActivationResult.Successful;
        }

        if (SceneManager.inventory.Contains(ItemName.BATTERY))
        {
            return ActivationResult.ItemUse;
        }

        if (SceneManager.inventory.Contains(ItemName.LOW_BATTERY) && withPortal
            && LevelManager.ContainsFact(Fact.KnowAboutSwitchers)) 
        {
            return ActivationResult.AnotherItemUse;
        }

        if (withPortal 
            && !SceneManager.inventory.Contains(ItemName.BATTERY) 
            && !SceneManager.inventory.Contains(ItemName.LOW_BATTERY)
            && !LevelManager.ContainsFact(Fact.SigurdKilledByElectricity))
        {
            return ActivationResult.PartialSuccess;
        }

        return ActivationResult.Dialog;
    }

    public override bool Ready()
    {
        return !state.switched;
    }
}
