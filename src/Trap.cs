/*
 * Trap set up in two steps: a rope trap item while the green knight is on his horse, then a
 * slipperiness potion on top of the rope. Each step spends its item, shows its object and records
 * a fact, and on load the saved flags restore both objects.
 */
using System;
using UnityEngine;

public class Trap : ActivatableObject
{
    [SerializeField] GameObject puddle;

    [SerializeField] GameObject rope;
    
    ChameleonHorse horse;

    [Serializable]
    public class State : ScriptState
    {
        public bool withRope = false;
        public bool withSlipperinessPotion = false;
    }

    public State state = new State();

    public override ScriptState SaveToState()
    {
        return state;
    }

    /// <summary>
    /// Both objects follow the loaded flags, so a default state leaves the rope and the puddle
    /// hidden.
    /// </summary>
    protected override void LoadFromState(ScriptState scriptState)
    {
        state = scriptState as State;

        rope.SetActive(state.withRope);
        puddle.SetActive(state.withSlipperinessPotion);
    }

    void Start()
    {
        base.Start();
        horse = FindObjectOfType<ChameleonHorse>();
    }

    /// <summary>
    /// Checks run in order: rope, then potion, then the pegs dialog. The dialog case still returns
    /// Failed.
    /// </summary>
    protected override ActivationResult ActivateInternal()
    {
        if (SceneManager.inventory.Contains(ItemName.ROPE_TRAP) &&
            LevelManager.ContainsFact(Fact.GreenKnightOnHorse))
        {
            SceneManager.inventory.Spend(ItemName.ROPE_TRAP);
            PrepareRope();
            return ActivationResult.Successful;
        }

        if (state.withRope &&
            SceneManager.inventory.Contains(ItemName.SLIPPERNESS_POTION))
        {
            SceneManager.inventory.Spend(ItemName.SLIPPERNESS_POTION);
            PrepareSlipperinessPotion();
            return ActivationResult.Successful;
        }

        // horse is found in Start, so this branch needs Start to have run.
        if (!state.withRope && horse.state.running)
        {
            SceneManager.Dialogs.script.many("pegs");
        }

        return ActivationResult.Failed;
    }

    /// <summary>
    /// Same checks in the same order as ActivateInternal, without spending items or changing state.
    /// </summary>
    public override ActivationResult Predict()
    {
        if (SceneManager.inventory.Contains(ItemName.ROPE_TRAP) &&
            LevelManager.ContainsFact(Fact.GreenKnightOnHorse))
        {
            return ActivationResult.Successful;
        }

        if (state.withRope &&
            SceneManager.inventory.Contains(ItemName.SLIPPERNESS_POTION))
        {
            return ActivationResult.Successful;
        }

        if (!state.withRope && horse.state.running)
        {
            return ActivationResult.Dialog;
        }

        return ActivationResult.Failed;
    }


    void PrepareRope()
    {
        rope.SetActive(true);

        state.withRope = true;

        LevelManager.SetFact(Fact.SetUpTrap);
    }

    void PrepareSlipperinessPotion()
    {
        puddle.SetActive(true);
        
        state.withSlipperinessPotion = true;

        LevelManager.SetFact(Fact.UpgradeTrap);
    }
}
