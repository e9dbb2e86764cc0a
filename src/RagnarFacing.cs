/*
 * Faces the character left or right by mirroring the x scale and notifies the base Facing through
 * OnFlip.
 */
using UnityEngine;

public class RagnarFacing : Facing
{
    public bool facingRight;

    public void FlipToDirection(Vector3 direction)
    {
        // An x of zero counts as facing left.
        facingRight = direction.x > 0 ? true : false;
        // The x scale is -1 when facing right and 1 otherwise.
        transform.localScale = new Vector3(facingRight ? -1 : 1, 1, 1);
        OnFlip();
    }

    public override bool FacingRight()
    {
        return facingRight;
    }
}
