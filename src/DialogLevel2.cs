/*
 * Level dialog that gives the player the horn if the inventory lacks it. The pick runs after the
 * base Start and two end-of-frame waits.
 */
using System.Linq;
using UnityEngine;

public class DialogLevel2 : Dialog
{
    public override void Start()
    {
        base.Start();
        
        if (!SceneManager.inventory.Contains(ItemName.HORN))
        {
            TimeManager.WaitForEndOfFrame().Then(TimeManager.WaitForEndOfFrame).Then(() =>
            {
                SceneManager.inventory.Pick(ItemName.HORN);
            });
        }
    }
}
