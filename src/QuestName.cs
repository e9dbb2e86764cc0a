/// <summary>
/// Names quests with explicit values and a StringValue text key that differs from the member name;
/// for example, FindAxe carries "treeQuest". Values form blocks that each begin at a round hundred,
/// from 100 to 600, with None at 0.
/// </summary>
public enum QuestName
{
    [StringValue("None")]
    None                            = 000,
    //level 1
    [StringValue("treeQuest")]
    FindAxe                         = 100,

    [StringValue("findEnemy")]
    FindEnemy                       = 101,

    //level 2
    [StringValue("intoCave")]
    GoIntoCave                      = 200,

    [StringValue("findDragonWho")]
    FindDragon                      = 201,

    [StringValue("findWeaponForDragon")]
    FindWeaponForDragon             = 202,

    //level 3
    [StringValue("goToSecondFloor")]
    GoToSecondFloor                 = 300,

    [StringValue("constructTrap")]
    ConstructTrap                   = 301,

    [StringValue("upgradeTrap")]
    UpgradeTrap                     = 302,

    [StringValue("fixLever")]       
    FixLever                        = 303,

    [StringValue("findStrings")]    
    FindStrings                     = 304,

    [StringValue("frightGreenKnight")]    
    FrightGreenKnight               = 305,

    //level 4
    [StringValue("catchTomatoSoup")]
    CatchTomatoSoup                 = 400,

    [StringValue("enterTheTemple")]
    EnterTheTemple                  = 401,

    /// <summary>
    /// These 500–507 members sit under the level 4 heading with no heading of their own, so the
    /// hundreds digit, not the heading, marks their block.
    /// </summary>
    [StringValue("findWayToOpenChest")]
    FindWayToOpenChest              = 500,

    [StringValue("findKeyFromChest")]
    FindKeyFromChest                = 501,

    [StringValue("fixCannon")]
    FixCannon                       = 502,

    [StringValue("findValve")]
    FindValve                       = 503,

    /// <summary>
    /// The bard-friendly and bard-angry versions of this task are separate members, 504 and 507,
    /// with distinct texts.
    /// </summary>
    [StringValue("getRidOfJabberwockyBardFriendly")]
    GetRidOfJabberwockyBardFriendly = 504,

    [StringValue("wakeUpBard")]
    WakeUpBard                      = 505,

    [StringValue("cookPorridgeForBard")]
    CookPorridgeForBard             = 506,

    [StringValue("getRidOfJabberwockyBardAngry")]
    GetRidOfJabberwockyBardAngry    = 507,

    //level 6
    [StringValue("attractArmyAttention")]
    AttractArmies                   = 600,

    [StringValue("getSword")]
    GetIceSword                     = 601
}
