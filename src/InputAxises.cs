/// <summary>
/// Names input actions with explicit consecutive values 0–13, covering movement axes, jumps, rope,
/// ladder, dialog, attack and thought controls.
/// </summary>
public enum InputAxises
{
    Horizontal                      = 00,
    Vertical                        = 01,
    Jump                            = 02,
    ReleaseRope                     = 03,
    RopeJump                        = 04,
    ReleaseLadder                   = 05,
    ContinueDialog                  = 06,
    SimpleAttack                    = 07,
    PlatformFlyUp                   = 08,
    PointAndClick                   = 09,
    AutoClimbOnRope                 = 10,
    AutoSwingOnRope                 = 11,
    AutoClimbOnLadder               = 12,
    /// <summary>
    /// InteruptThought is the last value, 13, so a new action would take 14 to keep the run
    /// unbroken.
    /// </summary>
    InteruptThought                 = 13
}
