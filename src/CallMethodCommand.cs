/*
 * A command that invokes an inspector-wired UnityEvent and continues as soon as Invoke returns.
 */
using UnityEngine;

public class CallMethodCommand : CommandAction
{
    public UnityEngine.Events.UnityEvent methodToCall;
    protected override void DoInternal(System.Action then)
    {
        methodToCall.Invoke();
        then();
    }
}
