/*
 * Shows the death inscription or the glory inscription by setting the matching trigger on the
 * assigned Animator.
 */
using UnityEngine;

public class DieInscription : MonoBehaviour
{
    public Animator animator;
    const string DIE_ANIMATOR_TRIGGER = "Die";
    const string DRADERO_ANIMATOR_TRIGGER = "DRADERO";

    public void ShowDieInscription()
    {
        animator.SetTrigger(DIE_ANIMATOR_TRIGGER);
    }

    public void ShowDieWithGloryInscription()
    {
        animator.SetTrigger(DRADERO_ANIMATOR_TRIGGER);
    }
}
