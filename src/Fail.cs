/// <summary>
/// Lists failure outcomes, each tagged with a StringValue text key that differs from the member
/// name; for example, RED_KNIGHT_SURVIVES carries "knightSurvivesFail". Values are explicit and
/// grouped by hundreds, with NONE at 0.
/// </summary>
public enum Fail
{
    [StringValue("None")]
    NONE                            = 000,

//nk
    [StringValue("knightDiesFromRavenFail")]
    RED_KNIGHT_DEAD_FROM_CROW      = 201,
    [StringValue("knightDiesFromRocksFail")]
    RED_KNIGHT_DEAD_FROM_ROCKS     = 202,
    [StringValue("knightSurvivesFail")]
    RED_KNIGHT_SURVIVES            = 203,

    //dragon
    [StringValue("dragonKillFail")]
    DRAGON_KILL                    = 204,
    /// <summary>
    /// The dragon outcomes, 204 and 205, continue the 201–203 red knight numbering instead of
    /// starting a new hundred.
    /// </summary>
    [StringValue("dragonSpareFail")]
    DRAGON_SPARE                   = 205,

    //lvl_3
    //egg
    [StringValue("eggFoundFail")]
    EGG_FOUND                      = 301,
    /// <summary>
    /// EGG_FOUND and EGG_NOT_FOUND take 301 and 302, and the bard pair follows at 303 and 304.
    /// </summary>
    [StringValue("eggNotFoundFail")]
    EGG_NOT_FOUND                  = 302,
    //dancers
    [StringValue("bardLikeFail")]
    BARD_LIKE                      = 303,
    [StringValue("bardDislikeFail")]
    BARD_DISLIKE                   = 304,

//jabberwocky
    [StringValue("jabbPredatorFail")]
    JABB_PREDATOR                  = 401,
    [StringValue("jabbHerbivorousFail")]
    JABB_HERBIVOROUS               = 402,

//pirates
    [StringValue("warlockStaffBrokenFail")]
    WARLOCK_STAFF_BROKEN           = 501,
    [StringValue("warlockFightFail")]
    WARLOCK_FIGHT                  = 502,

//armies
    [StringValue("orcsAttackedFail")]
    ORCS_ATTACKED                  = 600,
    /// <summary>
    /// The army outcomes begin at 600, while the other blocks begin at x01.
    /// </summary>
    [StringValue("elvesAttackedFail")]
    ELVES_ATTACKED                 = 601,
    [StringValue("allianceAttackedFail")]
    ALLIANCE_ATTACKED              = 602,
    [StringValue("undeadAttackedFail")]
    UNDEAD_ATTACKED                = 603
}
