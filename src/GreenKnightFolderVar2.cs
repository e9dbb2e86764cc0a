/*
 * Forwards FinishRun to the child GreenKnightVar2, and offers empty handlers with the same names
 * as GreenKnightFolder's that do nothing here.
 */
using UnityEngine;

public class GreenKnightFolderVar2 : MonoBehaviour
{
    private GreenKnightVar2 greenKnight;

    void Awake() 
    {
        greenKnight = GetComponentInChildren<GreenKnightVar2>(); 
    }

    public void FinishRun()
    {
        greenKnight.FinishRun();
    }

    public void ApproachedToTorch() {}
    public void ApproachedToIdlePosition() {}
    public void OnThirdFloor() {}    
}
