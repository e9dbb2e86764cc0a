/*
 * When the linked red knight drops its sword, this points the action's highlight at the sword's
 * MeshOutline and initializes the action with the sword's ItemInitScript. Swords without that
 * script are ignored. The handler is subscribed in Start and removed in OnDisable.
 */
using UnityEngine;

public class RedKnightSwordActionInitializer : ActivatableActionInitializer
{
    public RedKnight redKnight;

    void Start()
    {
        if (redKnight != null)
        {
            redKnight.OnSwordDropped += InitSword;
        }
    }

    private void InitSword(GameObject swordObject)
    {
        ItemInitScript swordItemInit = swordObject.GetComponent<ItemInitScript>();

        if (swordItemInit != null)
        {
            activatableAction.highlightObject = swordItemInit.GetComponent<MeshOutline>();
            this.Init(swordItemInit);
        }
    }

    void OnDisable()
    {
        if (redKnight != null)
        {
            redKnight.OnSwordDropped -= InitSword;
        }
    }
}
