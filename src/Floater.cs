/*
 * Buoyancy for a 2D rigidbody: FixedUpdate pushes up at an offset point whenever that point is
 * below floatLevel plus floatHeight. GoUp and GoDown shift floatLevel by heightIncrement between
 * the starting level and maxHeight. All tuning values, the current level among them, are saved and
 * restored.
 */
using System;
using UnityEngine;

public class Floater : DieWithGloryScript
{
    public float floatLevel;
    public float floatHeight;
    public Vector3 buoyancyCentreOffset;
    public float bounceDamp;

    public float maxHeight;
    private float baseHeight;
    public float heightIncrement;

    protected override void LoadFromState(ScriptState scriptState)
    {
        // floatLevel and heightIncrement are restored along with the other saved values.
        var state = scriptState as FloaterState;
        floatLevel = state.floatLevel;
        floatHeight = state.floatHeight;
        buoyancyCentreOffset = state.buoyancyCentreOffset;
        bounceDamp = state.bounceDamp;
        maxHeight = state.maxHeight;
        baseHeight = state.baseHeight;
        heightIncrement = state.heightIncrement;
    }

    public override ScriptState SaveToState()
    {
        return new FloaterState
        {
            floatLevel = floatLevel,
            floatHeight = floatHeight,
            buoyancyCentreOffset = buoyancyCentreOffset,
            bounceDamp = bounceDamp,
            maxHeight = maxHeight,
            baseHeight = baseHeight,
            heightIncrement = heightIncrement
        };
    }

    public override void Start()
    {
        // The inspector floatLevel becomes the floor that GoDown stops at.
        baseHeight = floatLevel;
        base.Start();
    }

    void FixedUpdate()
    {
        var actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);
        // With floatLevel 0 and floatHeight 2, a point at y 1 gives 0.5, and a point at y 2 or
        // higher gives 0 or less, so no force is applied; floatHeight must not be zero.
        float forceFactor = 1f - ((actionPoint.y - floatLevel) / floatHeight);
      
        if (forceFactor > 0f)
        {
            // Subtracting the upward speed times bounceDamp weakens the lift while the body rises,
            // which damps bouncing. The Vector3 lift reaches the Rigidbody2D as its x and y.
            var uplift = -Physics.gravity * (forceFactor - GetComponent<Rigidbody2D>().velocity.y * bounceDamp);
            GetComponent<Rigidbody2D>().AddForceAtPosition(uplift, actionPoint);
        }
    }

    public void GoUp()
    {
        // The check comes before the step, so a level of 9 with step 2 and max 10 becomes 11 and
        // then stops rising.
        if (floatLevel < maxHeight)
            floatLevel += heightIncrement;
    }

    public void GoDown()
    {
        if (floatLevel > baseHeight)
            floatLevel -= heightIncrement;
    }

    [Serializable]
    public class FloaterState : ScriptState
    {
        public float floatLevel;
        public float floatHeight;
        public SerializableVector3 buoyancyCentreOffset;
        public float bounceDamp;
        public float maxHeight;
        public float baseHeight;
        public float heightIncrement;
    }
}
