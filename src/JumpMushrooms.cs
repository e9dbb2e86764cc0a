/*
 * Groups mushrooms inside a rect area and tracks whether the control object is within it. Awake
 * subscribes to each mushroom's OnJump and gives it a group reference. Start is a coroutine that
 * checks the control's position at the end of every frame. On leaving the area it raises
 * OnOutOfMushrooms and forgets the last mushroom, so the next bounce starts from zero velocity.
 */
using System;
using System.Collections;
using UnityEngine;

public class JumpMushrooms : MultipleRectBehaviour
{
    public JumpMushroom[] mushrooms;
    public JumpMushroomsControl jumpMushroomsControl;

    public JumpMushroom LastUsedMushroom { get; private set; }
    public event Action OnOutOfMushrooms;

    private void Awake()
    {
        for (int i = 0; i < mushrooms.Length; i++)
        {
            mushrooms[i].OnJump += MushroomUsed;
			mushrooms[i].mushroomsGroup = this;
        }
    }

    private IEnumerator Start()
    {
        // The loop runs while a control is assigned; with none, no tracking happens.
        while (jumpMushroomsControl != null)
        {
            if (AreaContains(jumpMushroomsControl.transform.position))
            {
                jumpMushroomsControl.IsOnMushrooms = true;
            }
            else if (jumpMushroomsControl.IsOnMushrooms)
            {
                if (OnOutOfMushrooms != null)
                {
                    OnOutOfMushrooms();
                }
                LastUsedMushroom = null;
                jumpMushroomsControl.IsOnMushrooms = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private void MushroomUsed(JumpMushroom mushroomTrampoline)
    {
        LastUsedMushroom = mushroomTrampoline;
        // Each bounce passes that mushroom's stability point to the control for position
        // correction.
        jumpMushroomsControl.CorrectPosition(LastUsedMushroom.stabilityPoint.position);
    }
}
