/*
 * Fires the portal animator's open and close triggers; TimeMachine calls these when it shows and
 * hides the clone.
 */
using UnityEngine;

public class TimePortalFromFuture : DieWithGloryScript
{
    [SerializeField] Animator portalAnimator;

    const string OPEN_PORTAL_TRIGGER = "Open";
    const string CLOSE_PORTAL_TRIGGER = "Close";

    public void OpenPortal()
    {
        portalAnimator.SetTrigger(OPEN_PORTAL_TRIGGER);
    }

    public void ClosePortal()
    {
        portalAnimator.SetTrigger(CLOSE_PORTAL_TRIGGER);
    }
}
