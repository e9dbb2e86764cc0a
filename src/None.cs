/*
 * Satisfied only when no child condition is; an empty child list counts as satisfied.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class None : AggregateCondition
{
    protected override bool Aggregate(List<Condition> childs)
    {
        return !childs.Any(vc => vc.Satisfied());
    }
}
