/*
 * Kills the viking with the configured story event when its position enters this rectangle.
 */
using UnityEngine;

public class VikingKillRect : RectBehaviour
{
    public StoryEventName deathEvent;
    
    private bool enterTrigger;

    private void Update()
    {
        if (AreaContains(SceneManager.vikingControl.transform.position))
        {
            if (!enterTrigger)
            {
                // enterTrigger makes Die fire once per entry; it resets only after the viking
                // leaves the area.
                enterTrigger = true;
                SceneManager.vikingDeath.Die(deathEvent);
            }
        }
        else enterTrigger = false;
    }
}
