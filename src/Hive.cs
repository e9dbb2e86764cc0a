/*
 * Beehive where the viking catches bees in a pot. With a plain pot or a flower pot in the
 * inventory, activation spends it, gives a pot with bees, hides the nest and turns off the hive's
 * audio source. Without a pot, and before the bees are caught, activation shows a dialog. Start
 * finds the nest as the child Swarm or SwarmVar2 object.
 */
using UnityEngine;

public class Hive : ActivatableObject
{
    public GameObject nest;
    public bool beesWorried;

    public override void Start()
    {
        base.Start();

        // If both are present, the SwarmVar2 object wins because it is assigned last. With
        // neither, nest keeps its inspector value.
        MonoBehaviour swarmObject = GetComponentInChildren<Swarm>();
        MonoBehaviour swarmVar2Object = GetComponentInChildren<SwarmVar2>();
        if (swarmObject != null)
        {
            nest = swarmObject.gameObject;
        }
        if (swarmVar2Object != null)
        {
            nest = swarmVar2Object.gameObject;
        }
    }

    protected override ActivationResult ActivateInternal()
    {
        if (SceneManager.inventory.Contains(ItemName.POT_FLOWER) || SceneManager.inventory.Contains(ItemName.POT))
        {
            LevelManager.SetFact(Fact.BeesCaught);
            CatchBees();
            return ActivationResult.Successful;
        }

        if (!LevelManager.ContainsFact(Fact.BeesCaught))
        {
            SceneManager.Dialogs.script.many("hive");
            return ActivationResult.Dialog;
        }

        return ActivationResult.Failed;
    }

    public override ActivationResult Predict()
    {
        if (SceneManager.inventory.Contains(ItemName.POT))
        {
            return ActivationResult.ItemUse;
        }

        if (SceneManager.inventory.Contains(ItemName.POT_FLOWER))
        {
            return ActivationResult.AnotherItemUse;
        }

        if (!LevelManager.ContainsFact(Fact.BeesCaught) && !beesWorried)
        {
            return ActivationResult.Dialog;
        }

        return ActivationResult.Failed;
    }

    public void CatchBees() 
    {
        // Both pot kinds are passed, matching the either-pot check in ActivateInternal.
        SceneManager.inventory.SpendAny(ItemName.POT_FLOWER, ItemName.POT);
        SceneManager.inventory.Pick(new Item(ItemName.POT_FLOWER_BEES), true);
        nest.SetActive(false);
        GetComponent<AudioSource>().enabled = false;
    }
}
