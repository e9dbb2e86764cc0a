/// <summary>
/// Platform states with implicit values 0–6 in declaration order, so reordering the members changes
/// their numbers.
/// </summary>
public enum PlatformState
{
    Parked,
    ReadyToFly,
    Flying,
    AutoFlyToEnd,
    FlyingToEnd,
    Arrived,
    Crashed
}
