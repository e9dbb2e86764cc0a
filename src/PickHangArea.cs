/*
 * Each activation toggles the viking between hanging from hangPoint and being free. Hanging makes
 * his rigidbody kinematic and parents him at hangPoint's local origin. While hanging, FixedUpdate
 * pins him there and stops Move on every physics step.
 */
using UnityEngine;

public class PickHangArea : ActivatableObject
{
    public Transform hangPoint;
    private bool isUsed;

    protected override ActivationResult ActivateInternal()
    {
        isUsed = !isUsed;
        AttachPlayer(isUsed);

        return ActivationResult.Successful;
    }

    void AttachPlayer(bool attach)
    {
        var rigidbody = SceneManager.viking.GetComponent<Rigidbody2D>();
        rigidbody.isKinematic = attach;
        // Release puts him at the scene root, not back under a previous parent.
        SceneManager.viking.transform.SetParent(attach ? hangPoint : null);
        if (attach)
        {
            // Keeps the viking's own z so only x and y snap to the hang point.
            SceneManager.viking.transform.localPosition = new Vector3(0, 0, SceneManager.viking.transform.localPosition.z);
        }
    }

    void FixedUpdate()
    {
        if (isUsed)
        {
            SceneManager.viking.transform.localPosition = new Vector3(0, 0, SceneManager.viking.transform.localPosition.z);
            SceneManager.viking.GetComponent<Move>().Stop();
        }
    }
}
