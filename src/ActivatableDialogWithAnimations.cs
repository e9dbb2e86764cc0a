/*
 * Sets the animator bool to true before the base dialog starts and back to false in the
 * AfterDialog callback; without an animator, both steps are skipped.
 */
using UnityEngine;

public class ActivatableDialogWithAnimations : ActivatableDialog {
    public string dialogAnimationParameterName;
    public Animator animator;

    protected override ActivationResult ActivateInternal () {
        if ( animator != null )
            animator.SetBool( dialogAnimationParameterName, true );

        return base.ActivateInternal();
    }
    
    protected override void AfterDialog () {
        if ( animator != null )
            animator.SetBool( dialogAnimationParameterName, false );
    }
}
