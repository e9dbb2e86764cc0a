/// <summary>
/// Names story events with explicit values that do not follow declaration order and that leave
/// gaps, such as 24, 25, 27, 32 and 40–50.
/// </summary>
public enum StoryEventName
{
    None = 0,
    OutOfBounds = 1,
    HeadHit = 2,
    KilledByRedKnight = 3,
    BoilingTar = 4,
    FallToAbyss = 5,
    HeadHitByCuttedTree = 6,
    KilledDragon = 7,
    SparedDragon = 8,
    Bowlder = 9,
    Fireball = 10,
    FallToLava = 11,
    RedKnightSurvives = 12,
    RedKnightDies = 13,
    Cart = 14,
    FallToWaterfall = 15,
    KilledByGreenKnight = 16,
    Horse = 17,
    Bees = 18,
    ContinuumCollapse = 19,
    KilledGreenKnight = 20,
    KilledByGreenKnightInFightVariation1 = 21,
    EggFound = 22,
    EggNotFound = 23,
    BardLike = 351,
    BardDislike = 352,
    KilledByGreenKnightInFightVariation2 = 353,
    GateSwitcherElectricityHit = 354,
    EggVariation = 381,
    EggVariationCompleted = 382,
    /// <summary>
    /// KilledByShaman (26) follows 382 in the source, so a new value must be checked against the
    /// whole list before it is added.
    /// </summary>
    KilledByShaman = 26,
    PredatorJabberWocky = 28,
    HerbivorousJabberWocky = 29,
    BardLive = 30,
    BardDead = 31,
    KilledByEnemyShip = 51,
    VampireKilled = 52,
    WarlockStaffBroken = 53,
    KilledByJabberwocky = 54,
    WarlockFight = 55,
    VampireNotEncountered = 56,
    BiggsAndWedgeAlive = 501,
    BiggsAndWedgeDead = 502,
    KilledByArrow = 600,
    VampireSlayer = 601,
    VampireBite = 602,
    OrcsArmyAttacked = 605,
    ElvesArmyAttacked = 606,
    AllianceArmyAttacked = 607,
    UndeadArmyAttacked = 608,

    /// <summary>
    /// The seven fish events take 33–39 in the same order as FishName, so each is 33 above its
    /// FishName value; for example, GiantTuna goes from 6 to 39.
    /// </summary>
    Swordfish = 33,
    IceShark = 34,
    LavaKarp = 35,
    GoldenFish = 36,
    PiranhaBot = 37,
    Stingray = 38,
    GiantTuna = 39
}
