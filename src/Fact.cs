/// <summary>
/// Names story and state flags as integer constants, grouped by hundreds, with a comment heading
/// for each level and one for minigames. Every member has an explicit value, so declaration order
/// does not set the numbers. Members can be inserted in the middle without shifting existing ones.
/// Values within a group leave gaps, such as 06–10 and 21–50, which are free for new flags. C#
/// accepts two members with the same number without complaint, so a new member must take an unused
/// value, or it will compare equal to an existing one.
/// </summary>
public enum Fact
{
    /// <summary>
    /// None is 0, which is also the value of any Fact field or array element that was never
    /// assigned.
    /// </summary>
    None                        = 00,
    //level 1
    WeaponFounded               = 01,
    OpponentFounded             = 02,
    RagnarButtonPressed         = 03,
    RagnarHints                 = 04,
    VikingDie                   = 05,
    /// <summary>
    /// Numbering jumps from 5 to 11 here, leaving 6–10 unused within the level 1 group.
    /// </summary>
    InsideRoom                  = 11,
    DuringAction                = 12,
    GoingUp                     = 13,
    WalkingOnStairs             = 14,
    /// <summary>
    /// OnLadder takes 18 after WalkingOnStairs at 14, so 15–17 are free.
    /// </summary>
    OnLadder                    = 18,
    RagnarIntroduced            = 19,
    DialogueTold                = 20,
    /// <summary>
    /// Numbering jumps from 20 to 51, so 21–50 are unused.
    /// </summary>
    AutoToldToBlueViking        = 51,
    SendForEgg                  = 52,
    WokeUpInTavern              = 53,
    /// <summary>
    /// Level 1 continues into the hundreds with 101–106, still below the 201 where the level 2
    /// heading starts.
    /// </summary>
    SigurdThinkAboutRift        = 101,
    SigurdFallToRift            = 102,
    SigurdTriedToCutTreeWithHand= 103,
    SigurdCuttedTree            = 104,
    SigurdThinkAboutTree        = 105,
    RagnarShowedTutorialAboutTheRope = 106,
    //level 2
    RedKnightDies               = 201,
    /// <summary>
    /// Level 2 jumps from 201 to 211, leaving 202–210 unused.
    /// </summary>
    CrowFeared                  = 211,
    MeatHasFallen               = 212,
    DoorLeverSwitched           = 213,
    InvisiblePotionUsed         = 214,
    DragonWakedUp               = 215,
    IciclesHasFallen            = 216,
    BowlderRolledOut            = 217,
    CrowWasFearedOnce           = 218,
    BowlderLeverSwitched        = 219,
    RedKnightOnBridge           = 220,
    RedKnightOverBridge         = 221,

    SigurdThoughtAboutBowlderLever = 222,
    SigurdThoughtAboutDoorLever = 223,
    SigurdInvisible             = 224,
    RedKnightFinishedFlightToDragon = 225,
    RedKnightFinishedFlightBack = 226,
    SigurdFinishedFlightToDragon = 227,
    RedKnightGoingToDie         = 228,
    WallCoverOpened             = 229,
    DragonTalkedFirstTime       = 230,
    DragonWakingUp              = 231,
    IciclesGoingToFall          = 232,
    BowlderReleased             = 233,
    /// <summary>
    /// Jumps from 233 to 244, so 234–243 are unused and the 2xx block is not contiguous.
    /// </summary>
    RedKnightNeedToStartWalk    = 244,
    DragonIntroduced            = 245,
    FireballsDisabled           = 246,

    FireballHit                 = 247,

    /// <summary>
    /// LavaRockHit at 248 is the highest level 2 value; the level 3 heading starts at 301.
    /// </summary>
    LavaRockHit                 = 248,
    //level 3
    GetIntoTown                 = 301,
    TalkWithGreenKnight         = 302,
    GetToSecondFloor            = 303,
    FreeWindPet                 = 304,
    GreenKnightOnHorse          = 305,
    SetUpTrap                   = 306,
    TrapAvoided                 = 307,
    UpgradeTrap                 = 308,
    KnightReadyToFight          = 309,
    SwordGrounded               = 310,
    PotionMade                  = 311,
    BatteryInsertedIntoMixer    = 312,
    HorseCrashed                = 313,
    OnSecondFloor               = 314,
    KnightHasRun                = 315,
    KnightNotOnStart            = 316,
    RedKnightFrightened         = 317,
    ChameleonHorseOnFrontArc    = 318,
    EggCrashed                  = 319,
    /// <summary>
    /// DarkInRoom ends level 3 at 320, and level 4 resumes at 351, so 321–350 lie unused between
    /// the two groups.
    /// </summary>
    DarkInRoom                  = 320,

    //level 4
    TalkWithManOnCart           = 351,
    OpenGates                   = 352,
    CartLeft                    = 353,
    OutOfTown                   = 354,
    TalkWithBard               = 355,
    GetBatteryFromBard         = 356,
    GetSword                    = 357,
    GiveBatteryToPast          = 358,
    KnowAboutSwitchers          = 359,
    KnowAboutFullBattery        = 360,
    BeesCaught                  = 361,
    SigurdThoughtLeverLvl3      = 362,
    SigurdThoughtSecondLeverLvl3= 363,
    SigurdKilledByElectricity   = 364,
    QuestFindStrings            = 365,
    /// <summary>
    /// Jumps from 365 to 367, so 366 is unused.
    /// </summary>
    QuestThreatBard             = 367,
    TimeTravelFinished          = 368,
    DialogueOnTheRoof           = 369,
    BardLike                    = 370,
    BellRingedFirst             = 371,
    CabbyTalkedFirst            = 372,
    CageOpenedFirst             = 373,
    /// <summary>
    /// EggFound sits at 399, well after 373, which leaves 374–398 free while keeping it inside the
    /// 351–399 range under the level 4 heading.
    /// </summary>
    EggFound                    = 399,


    //level 5
    Shaman                      = 401,
    PalmCutted                  = 402,
    JabberwockyDropped          = 403,
    CostumeIsWorn               = 404,
    NeedToFindDisguise          = 405,    // no mask
    JabberwockyFound            = 406,
    BardBroughtJabberwocky      = 407,
    RightHouseReached           = 408,
    TempleBankReached           = 409,
    InsideTemple                = 410,
    TempleFloor2                = 411,
    OnStartWithWeapon           = 412,
    /// <summary>
    /// Level 5 members run from 401 to 413 without gaps.
    /// </summary>
    JabberwockyHangedInTemple   = 413,

    //level 7
    EngineStarted               = 501,
    /// <summary>
    /// Members under the level 7 heading take 501–553, and those under the level 6 heading below
    /// take 601–616. The hundreds digit, not the heading number, tells which block a value belongs
    /// to.
    /// </summary>
    QuestMast                   = 502,
    KnowWhereKey                = 503,
    ShipCannonFixed             = 504,
    PrepareBattleDialog         = 505,

    CaptainSendToSleep          = 506,
    /// <summary>
    /// ValveDialog_1 to ValveDialog_3 are consecutive (507–509), so stage n maps to 506 + n; stage
    /// 2 gives 508, ValveDialog_2.
    /// </summary>
    ValveDialog_1               = 507,
    ValveDialog_2               = 508,
    ValveDialog_3               = 509,
    ValveFounded                = 510,
    InsideHold                  = 511,
    ShieldIsPowered             = 512,
    LeftCannonReady             = 513,
    RightCannonReady            = 514,
    QuestShootLeft              = 515,
    QuestShootRight             = 516,
    QuestTurnOnShield           = 517,

    ZoyaSaved                   = 518,
    MelSaved                    = 519,
    ZoyaWound                   = 520,
    MelWound                    = 521,
    OnShipSecondFloor           = 522,
    FirstShipAttack             = 523,
    SecondShipAttack            = 524,
    ThirdShipAttack             = 525,
    QuestDropBomb               = 526,
    VampireAttack               = 527,

    JabberwockySendToSleep      = 528,
    JabberwockySleep            = 529,
    OnShipDeck                  = 530,

    PipeFounded                 = 531,
    QuestBardNightmare          = 532,
    QuestAskMelAboutBard        = 533,
    /// <summary>
    /// QuestNetGun_1 to QuestNetGun_3 are consecutive (534–536), and QuestNetGunDone follows at
    /// 537.
    /// </summary>
    QuestNetGun_1               = 534,
    QuestNetGun_2               = 535,
    QuestNetGun_3               = 536,
    QuestNetGunDone             = 537,
    JabberwockyCatched          = 538,

    BattleStarted               = 539,
    BarrelOpened                = 540,
    FoundCaptainChest           = 541,
    AxeGrounded                 = 542,
    EngineExploded              = 543,
    ShipAttackedFromBottom      = 544,
    QuestGears                  = 545,
    QuestPorridge               = 546,
    AskedCaptainAboutkey        = 547,
    CaptainFeeded               = 548,
    FinalBattle                 = 549,
    PirateFight                 = 550,
    KeyFounded                  = 551,
    BiggsAndWedgeDead           = 552,
    /// <summary>
    /// WarlockAttacked at 553 closes the unbroken 501–553 run under the level 7 heading.
    /// </summary>
    WarlockAttacked             = 553,

    //level 6
    RagnarArrowFalling          = 601,
    RagnarUnbrokenCatapult      = 602,
    PincersCooled               = 603,
    FullBucketTaken             = 604,
    CatapultLoaded              = 605,
    /// <summary>
    /// Jumps from 605 to 607, so 606 is unused.
    /// </summary>
    CatapultRepaired            = 607,
    CatapultFired               = 608,
    BonfireBurning              = 609,
    VampireWaked                = 610,
    IceRockMelted               = 611,
    BonfireAverageFire          = 612,
    BonfireStrongFire           = 613,
    BatLanded                   = 614,
    ArchersStartFire            = 615,
    /// <summary>
    /// ArrowHit at 616 is the last level 6 value; the minigame flag below starts a new block at
    /// 700.
    /// </summary>
    ArrowHit                    = 616,

    //Minigames
    RidingOnChicken             = 700
}
