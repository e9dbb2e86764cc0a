/*
 * Animator state behaviour that raises RevivalAnimationPlayed each time its state is exited. The
 * empty default handler lets it be raised without a null check.
 */
using System;
using UnityEngine;

public class RevivalDoneAnimatorState : StateMachineBehaviour {
    public event Action RevivalAnimationPlayed = () => { };

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        base.OnStateExit(animator, stateInfo, layerIndex); 

        RevivalAnimationPlayed();
    }
}
