/*
 * Plays a death title through animator triggers whose names come from two localized strings. The
 * glory variant also locks viking controls, and when the StateMachineListener reports a state
 * entry, OnAnimationDone unlocks them and hides the title.
 */
using UnityEngine;


public class DieText : MonoBehaviour
{
    public Animator animator;
    [SerializeField]
    LocalizedString dieAnimatorTrigger;
    [SerializeField]
    LocalizedString dieWithGloryAnimatorTrigger;

    void OnEnable()
    {
        StateMachineListener list = animator.GetBehaviour<StateMachineListener>();
        if(list != null)
        {
            list.onStateEnter += OnAnimationDone;
        }
    }

    public void ShowDieTitle()
    {
        gameObject.SetActive(true);
        animator.SetTrigger(dieAnimatorTrigger.GetValue());
    }

    public void ShowDieWithGlory()
    {
        gameObject.SetActive(true);
        SceneManager.vikingControl.LockControlsBy(this);
        animator.SetTrigger(dieWithGloryAnimatorTrigger.GetValue());
    }

    void OnAnimationDone()
    {
        // The unlock is keyed by this, matching the lock taken in ShowDieWithGlory; it also runs
        // after the plain title.
        SceneManager.vikingControl.UnlockControls(this);
        gameObject.SetActive(false);
    }
}
