/*
 * Wraps the animator's "Pull" bool so that one call starts or stops the pull animation.
 */
using UnityEngine;

public class HildaLevel4 : MonoBehaviour
{
    public Animator animator;

    //***********************************************************

    private const string PULL_ANIMATOR_BOOL = "Pull";
    //***********************************************************

    public void Pull(bool pull)
    {
        animator.SetBool(PULL_ANIMATOR_BOOL, pull);
    }
}
