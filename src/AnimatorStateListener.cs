using System;
using UnityEngine;

// Like StateMachineListener, but the events pass the state's info, so one listener can serve
// several states and the handler tells them apart with stateInfo.IsName.
public class AnimatorStateListener : StateMachineBehaviour
{
    public event Action<AnimatorStateInfo> onStateEnter;
    public event Action<AnimatorStateInfo> onStateExit;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        var e = onStateEnter;
        if (e != null)
        {
            e(stateInfo);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);

        var e = onStateExit;
        if (e != null)
        {
            e(stateInfo);
        }
    }
}
