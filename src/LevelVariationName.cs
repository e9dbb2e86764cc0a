/// <summary>
/// Level variations 0–2: a default, plus red knight alive and dead cases.
/// </summary>
public enum LevelVariationName
{
    Default                 = 0,
    Level3RedKnightAlive    = 1,
    Level3RedKnightDead     = 2
}
