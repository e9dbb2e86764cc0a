/*
 * A Goat variant whose activation always runs the "goat" dialog and reports a Dialog result;
 * Predict reports the same without running anything.
 */
using UnityEngine;

public class GoatLevel4 : Goat
{
    private const string GOAT_DIALOG = "goat";

    //***********************************************************

    protected override ActivationResult ActivateInternal()
    {
        DialogManager.RunDialog(GOAT_DIALOG);
        return ActivationResult.Dialog;
    }


    //***********************************************************

    public override ActivationResult Predict()
    {
      
        return ActivationResult.Dialog;
    }
}
