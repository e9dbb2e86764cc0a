using System;
using UnityEngine;

// Sits on the state that branches into the variants: the selected name's variant number is
// written into the integer parameter when that state is entered. Variant i + 1 belongs to
// names[i]; a name not listed gets the common variant 0.
public class NameAnimationSelector : StateMachineBehaviour
{
    public string[] names = new string[0];
    public string parameter = "Variant";

    private int selected;

    public void SelectAnimation(string name)
    {
        selected = Array.IndexOf(names, name) + 1;
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        animator.SetInteger(parameter, selected);
    }
}
