/// <summary>
/// Names triggers with explicit values that do not follow declaration order; Bard (302) and
/// EggVariation (381) sit between Egg (3) and Shaman (4).
/// </summary>
public enum TriggerName
{
    EndLevel1                       = 00,
    RedKnight                       = 01,
    FlowerDragon                    = 02,
    Egg                             = 03,

    Bard                            = 302,
    /// <summary>
    /// Uses the same number, 381, as StoryEventName.EggVariation.
    /// </summary>
    EggVariation                    = 381,
    Shaman                          = 04,

    Jabberwocky                     = 05,
    BardLifeState                   = 501,
    VampireOnShip                   = 502,
    BiggsAndWedge                   = 503,

    Warlock                         = 600,
    ArmyAttacked                    = 601
}
