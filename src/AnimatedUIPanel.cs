/*
 * Drives a panel's show and hide through Animator triggers. The end of closing comes from an
 * AnimatorStateListener behaviour on that animator, which calls back whenever a state exits.
 * Leaving the Closing state invokes the overridable OnHideAnimationDone hook.
 */
using UnityEngine;

public class AnimatedUIPanel : UIPanel
{
    [SerializeField]
    protected Animator animator;

    private AnimatorStateListener asl;

    private const string OPEN_ANIMATOR_TRIGGER  = "Open";
    private const string CLOSE_ANIMATOR_TRIGGER = "Close";

    private const string CLOSING_ANIMATOR_STATE = "Closing";

    protected virtual void Awake()
    {
        asl = animator.GetBehaviour<AnimatorStateListener>();
        asl.onStateExit += OnStateExit;
    }

    protected virtual void OnDestroy()
    {
        asl.onStateExit -= OnStateExit;
    }

    #region UIPanel implementation

    public override void Show()
    {
        animator.SetTrigger(OPEN_ANIMATOR_TRIGGER);
    }

    public override void Hide()
    {
        animator.SetTrigger(CLOSE_ANIMATOR_TRIGGER);
    }

    private void OnStateExit(AnimatorStateInfo stateInfo)
    {
        // Exits of any other state, such as the opening one, are ignored.
        if (stateInfo.IsName(CLOSING_ANIMATOR_STATE))
            OnHideAnimationDone();
    }

    public virtual void OnHideAnimationDone()
    {
    }

    #endregion
}
