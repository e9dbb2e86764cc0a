/*
 * Palm leaves that can be taken only while layer 0 of the animator is in the IdleFall state, which
 * MakeFell forces directly. Taking them runs the base item activation. If the inventory also holds
 * a MASK, the mask and this item are spent and a TRIBESMEN_COSTUME is picked in their place.
 */
using UnityEngine;
using System.Linq;

public class PalmLeafs : ItemInitScript
{
    [SerializeField]
    private Animator animator;

    private const string DROP_LEAFS_ANIMATOR_TRIGGER = "DropLeafs";
    private const string FALL_IDLE_STATE = "IdleFall";


    public void Drop()
    {
        animator.SetTrigger(DROP_LEAFS_ANIMATOR_TRIGGER);
    }

    protected override ActivationResult ActivateInternal()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName(FALL_IDLE_STATE))
        {
            base.ActivateInternal();
            // FirstOrDefault gives null when no MASK is held, which skips the costume step while
            // the activation still succeeds.
            var mask = SceneManager.inventory.items.FirstOrDefault(otherItem => otherItem.Name == ItemName.MASK);
            if (mask != null)
            {
                SceneManager.inventory.Spend(mask, false);
                SceneManager.inventory.Spend(item, true);
                SceneManager.inventory.Pick(new Item(ItemName.TRIBESMEN_COSTUME));
            }

            return ActivationResult.Successful;
        }
        return ActivationResult.Failed;
    }

    //***********************************************************

    public override ActivationResult Predict()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName(FALL_IDLE_STATE))
        {
            return ActivationResult.Successful;
        }

        return ActivationResult.Failed;
    }

    //***********************************************************

    public void MakeFell()
    {
        animator.Play(FALL_IDLE_STATE);
    }

    //***********************************************************
}
