/*
 * Keeps a 2D rigid body near a target height and angle. Each physics step, and only while the body
 * is at or below targetPositionY, it adds torque toward targetAngle, lift proportional to depth
 * and a sine sway. The optional stability pass then lowers floatForce as the body tilts away from
 * stableAngle, which takes effect on the next step.
 */
using UnityEngine;

public class FloatForce2D : MonoBehaviour {

    public float targetAngle;
    public float targetPositionY;
    public float torqueForce;
    public float floatForce;
    public float wavingForce;

    [Header("Stabilyty params")]
    public bool useStabilityParams;
    public float stableAngle;
    public float startSinkDeltaAngle;
    public float endSinkDeltaAngle;

    private Rigidbody2D rigidBody;
    private const float ROTATION_THRESHOLD = 4f;
    private const float POSITION_THRESHOLD = 0.1f;
    private const float MAX_FLOAT_FORCE = 80;
    private float randomTimeOffset;
    private float initialFloatForce;
    private float initialTorqueForce;

    void Awake () {
        rigidBody = GetComponent<Rigidbody2D>();
        // A random phase of up to 10 s keeps several floaters from swaying in step.
        randomTimeOffset = Random.Range(0, 10f);
        initialFloatForce = floatForce;
    }

    void FixedUpdate () {
        float positionDelta = targetPositionY - this.transform.localPosition.y;
        if (positionDelta >= 0) {
            // DeltaAngle gives the shortest signed difference, so going from 350° to 10° is +20°,
            // not -340°.
            float rotationDelta = Mathf.DeltaAngle(base.transform.localEulerAngles.z, targetAngle);
            if (Mathf.Abs(rotationDelta) > ROTATION_THRESHOLD)
            {
                rigidBody.AddTorque(rotationDelta * torqueForce);
            }

            if (positionDelta > POSITION_THRESHOLD) {
                // Lift grows with depth and is capped at 80: depth 2 with floatForce 30 gives 60.
                float calculatedFloatForce = Mathf.Clamp(positionDelta * floatForce, -MAX_FLOAT_FORCE, MAX_FLOAT_FORCE);
                rigidBody.AddForce(Vector2.up * calculatedFloatForce);
            }

            float timesinterval = Mathf.Sin(Time.time + randomTimeOffset);
            rigidBody.AddTorque(timesinterval * wavingForce);
            rigidBody.AddForce(timesinterval * wavingForce * Vector2.up);

            if (useStabilityParams) {
                UpdateFloatForce();
            }
        }
    }

    private void UpdateFloatForce() {
        var currentDeltaAngle = Mathf.Abs(Mathf.DeltaAngle(base.transform.localEulerAngles.z, stableAngle));
        if (currentDeltaAngle >= startSinkDeltaAngle && currentDeltaAngle <= 90f)
        {
            // Lift falls linearly from full strength at startSinkDeltaAngle: start 20, end 60 and
            // a tilt of 40 give half of initialFloatForce.
            var deltaPercent = (currentDeltaAngle - startSinkDeltaAngle) / (endSinkDeltaAngle - startSinkDeltaAngle);
            var percent = 1f - deltaPercent;
            floatForce = initialFloatForce * percent;
        } else
        {
            floatForce = initialFloatForce;
        }
    }

}
