/*
 * Revives the viking at the last checkpoint when it enters this rectangle, once per entry, if it
 * has a VikingRevival component.
 */
using UnityEngine;

public class VikingReviveRect : RectBehaviour
{
    private bool enterTrigger;

    private void Update()
    {
        if (AreaContains(SceneManager.vikingControl.transform.position))
        {
            if (!enterTrigger)
            {
                VikingRevival vikingRevival =
                    SceneManager.vikingControl.GetComponent<VikingRevival>();

                if (vikingRevival != null)
                {
                    vikingRevival.ReviveOnLastCheckpoint();
                }
            }

            // enterTrigger is set even when no VikingRevival was found, so the component is looked
            // up again only after the viking leaves and comes back in.
            enterTrigger = true;
        }
        else enterTrigger = false;
    }
}
