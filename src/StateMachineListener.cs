using System;
using UnityEngine;

// Re-raises the animator's state enter and exit as parameterless events. The named subclasses
// only give a state its own type, so a script can fetch that state with GetBehaviour.
public class StateMachineListener : StateMachineBehaviour
{
    public event Action onStateEnter;
    public event Action onStateExit;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        // A copy is invoked, so a handler may unsubscribe itself while it runs.
        var e = onStateEnter;
        if (e != null)
        {
            e();
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

        var e = onStateExit;
        if (e != null)
        {
            e();
        }
    }
}
