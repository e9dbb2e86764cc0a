/*
 * Drives GradientOpacityChanger from a fact: the mesh is opaque exactly when the fact's presence
 * matches OpaqueWhenFactOn being chosen, so TransparentWhenFactOn shows it only while the fact is
 * absent.
 */
using UnityEngine;

public class ConditionalOpacityChanger : GradientOpacityChanger {

    public enum BehaviourType { TransparentWhenFactOn, OpaqueWhenFactOn}

    public BehaviourType behaviourType = BehaviourType.TransparentWhenFactOn;
    public Fact condition;

    protected override bool opaque() {
        return (LevelManager.ContainsFact(condition) == (behaviourType == BehaviourType.OpaqueWhenFactOn));
    }
}
