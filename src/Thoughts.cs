/// <summary>
/// Names thought sequences, each tagged with a StringValue path under Characters/Player or
/// Characters/Ragnar. Level thoughts use the 100s, 200s and 300s. Tavern thoughts use 10–63: the
/// tens digit matches the level in the member name, and the units digit picks the outcome variant.
/// Values are explicit, so the tavern members listed last still sort before the level ones by
/// value.
/// </summary>
public enum Thoughts
{
    [StringValue("")]
    NONE                            = 00,
    [StringValue("Characters/Player/Animations/thoughts/Lev_1/CanyonThought/Thought_Lev1_2")]
    NEAR_RIFT                       = 100,
    [StringValue("Characters/Player/Animations/thoughts/Lev_1/StartThought/StartThoughtLevel1")]
    LEVEL1_START                    = 101,
    [StringValue("Characters/Player/Animations/thoughts/Lev_1/NearTree/NearTreeThought")]
    NEAR_TREE                       = 102, 

    /// <summary>
    /// From here the path switches to the Characters/Ragnar folder and uses the Level1 spelling,
    /// where the Player paths use Lev_1.
    /// </summary>
    [StringValue("Characters/Ragnar/Animations/thoughts/Level1/NearWall/NearWallThought")]
    NEAR_WALL                       = 103,

    [StringValue("Characters/Ragnar/Animations/thoughts/Level1/FindAxe/FindAxeThought")]
    FIND_AXE                        = 104,

    [StringValue("Characters/Ragnar/Animations/thoughts/Level1/FindAxe/FindAxeArrowThought")]
    FIND_AXE_ARROW                  = 105,

    //Level 2
    [StringValue("Characters/Ragnar/Animations/thoughts/Level2/Lava/LavaThought")]
    LAVA                            = 200,
    /// <summary>
    /// Level 2 paths return to Characters/Player and sit directly in Lev_2, without a subfolder for
    /// each thought.
    /// </summary>
    [StringValue("Characters/Player/Animations/thoughts/Lev_2/NearLeverThought")]
    NEAR_LEVER                      = 201,
    [StringValue("Characters/Player/Animations/thoughts/Lev_2/NearDoorLeverThought")]
    NEAR_DOOR_LEVER                 = 202,
    [StringValue("Characters/Player/Animations/thoughts/Lev_2/NegativeLeverThought")]
    NEAR_LEVER_NEGATIVE             = 203,

    //Level 3
    [StringValue("Characters/Player/Animations/thoughts/Lev_3/NearLeverThought")]
    NEAR_LEVER_LVL_3                = 300,

    //TavernThoughts
    [StringValue("Characters/Player/Animations/thoughts/Tavern_Dream/Tavern_Dream")]
    TAVERN_AFTER_LEVEL_1            = 10,
    /// <summary>
    /// Level 2 outcomes follow the tens-for-level, units-for-variant pattern: 20 when the red
    /// knight survives and 21 when he dies.
    /// </summary>
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_2/rk_alive/Tavern_RK_Alive")]
    TAVERN_AFTER_LEVEL_2_RK_SURVIVES = 20,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_2/rk_die/Tavern_RK_Die")]
    TAVERN_AFTER_LEVEL_2_RK_DIES    = 21,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_3/T_lvl_3_hamster")]
    TAVERN_AFTER_LEVEL_3_HAMSTER    = 30,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_4/T_lvl_4_bard_alive")]
    TAVERN_AFTER_LEVEL_4_BARD_ALIVE = 40,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_4/T_lvl_4_bard_die")]
    TAVERN_AFTER_LEVEL_4_BARD_DEAD  = 41,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_5/T_lvl_5_mel_zoi_sigurd")]
    TAVERN_AFTER_LEVEL_5_ZOI_ALIVE  = 50,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_5/T_lvl_5_zoi_die")]
    TAVERN_AFTER_LEVEL_5_ZOI_DEAD   = 51, 
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_6/T_lvl_6_alians_ork_elf")]
    TAVERN_AFTER_LEVEL_6_ALLIANCE_WIN = 60,
    /// <summary>
    /// Level 6 has four variants, 60–63; for example, TAVERN_AFTER_LEVEL_6_ORCS_WIN is 62, with
    /// tens digit 6 and variant 2.
    /// </summary>
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_6/T_lvl_6_victory_elf")]
    TAVERN_AFTER_LEVEL_6_ELVES_WIN  = 61,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_6/T_lvl_6_victory_ork")]
    TAVERN_AFTER_LEVEL_6_ORCS_WIN   = 62,
    [StringValue("Characters/Player/Animations/thoughts/Tavern_lvl_6/T_lvl_6_victory_skeleton")]
    TAVERN_AFTER_LEVEL_6_UNDEADS_WIN = 63


}
