/*
 * Forwards event calls received on the parent object to the GreenKnightVar1 that Awake finds among
 * its children.
 */
using UnityEngine;

public class GreenKnightFolder : MonoBehaviour
{
    private GreenKnightVar1 greenKnight;

    void Awake() 
    {
        greenKnight = GetComponentInChildren<GreenKnightVar1>(); 
    }

    public void ApproachedToTorch()
    {
        greenKnight.ApproachedToTorch();
    }

    public void ApproachedToIdlePosition()
    {
        greenKnight.ApproachedToIdlePosition();
    }

    public void OnThirdFloor()
    {
        greenKnight.OnThirdFloor();
    }
}
