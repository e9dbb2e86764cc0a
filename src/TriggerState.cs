/*
 * Records which variant a trigger selected, keeping the trigger's name with the selected variant
 * string.
 */
using System;
using SimpleJSON;
using UnityEngine;

[System.Serializable]
public class TriggerState {
    public TriggerName name;
    public string selectedVariant;

    public TriggerState(TriggerModel trigger, string selectedVariant) {
        name = trigger.name;
        this.selectedVariant = selectedVariant;
    }
}
