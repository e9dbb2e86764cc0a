/*
 * The same abyss revival, plus an afterRevive event raised after the base has unfrozen and
 * detached the viking, so listeners see him already free.
 */
using UnityEngine;
using System;

public class RevivalAbyssPointWithEvent : RevivalAbyssPoint {
    public event Action afterRevive;

    public override void OnReviveDone() {
        Debug.Log("OnReviveDone");
        base.OnReviveDone();
        if (afterRevive != null)
            afterRevive();
    }
}
