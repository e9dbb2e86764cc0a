/*
 * A Condition that is always satisfied.
 */
using System; 

[Serializable]
public class TrueCondition : Condition
{
    public override bool Satisfied()
    {
        return true;
    }
}
