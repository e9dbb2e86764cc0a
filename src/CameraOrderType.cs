/// <summary>
/// Named camera order priorities. The provider's default order has priority 0 and talking
/// characters use 2; the basic follower sits just above the default (value not recoverable).
/// </summary>
public static class CameraOrderType
{
    public const int BasicFollower = 1;
}
