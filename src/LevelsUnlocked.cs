/*
 * Condition that is always satisfied, with no state to check.
 */
using UnityEngine;

public class LevelsUnlocked : Condition
{
    public override bool Satisfied()
    {
        return true;
    }
}
