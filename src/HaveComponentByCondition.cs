/*
 * Keeps or removes one component when tuned: the component is destroyed unless every Condition
 * found among the children is satisfied.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class HaveComponentByCondition : Variative {

    public Component component;
    public List<Condition> conditions;

    public HaveComponentByCondition() {
    }

    private void FindConditions() {
        conditions = this.GetComponentsInMyChildren<Condition>();
    }

    private bool HaveComponent() {
        // Conditions are looked up on first use; with none found, All returns true, so the
        // component stays.
        if (conditions == null || conditions.Count == 0) {
            FindConditions();
        }
        return conditions.All(c => c.Satisfied());
    }

    public override void Tune() {
        if (!HaveComponent()) {
            Destroy(component);
        }
    }
}
