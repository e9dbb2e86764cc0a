/// <summary>
/// Names every item with an explicit number and a StringValue text that often differs from the
/// member name. Numbers fall into hundreds blocks from 101 to 608, with None at 0 and three members
/// at 1–3 declared last. Because the values are explicit, lookups that sort by value, such as
/// Enum.GetValues, put HORN, GOLDEN_GOBLET and LANTERN right after None. Renaming a member leaves
/// its attribute text unchanged.
/// </summary>
public enum ItemName
{
    [StringValue("None")]
    None                     = 0,

    //Inventory
    [StringValue("Axe")]
    AXE                     = 101,

    [StringValue("Hit")]
    HIT                     = 102,

    [StringValue("Switcher")]
    SWITCHER                = 103,

    [StringValue("GhostPotion")]
    GHOST_POTION            = 201,

    /// <summary>
    /// The text carries a _2 suffix that the member name SPEAR lacks.
    /// </summary>
    [StringValue("Spear_2")]
    SPEAR                   = 202,

    [StringValue("RedKnightSword")]
    RED_KNIGHT_SWORD        = 203,

    [StringValue("Egg")]
    EGG                     = 301,

    [StringValue("Battery")]
    BATTERY                 = 302,

    [StringValue("LowBattery")]
    LOW_BATTERY             = 303,

    /// <summary>
    /// This attribute still applies to POT below, because the comment line between them does not
    /// detach an attribute from its target.
    /// </summary>
    [StringValue("Pot")]
    //for quests
    POT                     = 304,

    [StringValue("Pot_flower")]
    POT_FLOWER              = 305,

    [StringValue("Pot_flower_bee")]
    POT_FLOWER_BEES         = 306,

    [StringValue("Mushrooms")]
    MUSHROOMS              = 307,

    /// <summary>
    /// ROPE_TRAP is tagged just "Rope", and CAGE_KEY below just "Key", so the texts drop the
    /// qualifiers in the names.
    /// </summary>
    [StringValue("Rope")]
    ROPE_TRAP               = 308,

    [StringValue("Strings")]
    STRINGS                 = 309,

    [StringValue("Key")]
    CAGE_KEY                = 310,

    [StringValue("SlipperinessPotion")]
    SLIPPERNESS_POTION      = 311,

    [StringValue("Meat")]
    MEAT                    = 401,

    [StringValue("DragonBlood")]
    DRAGON_BLOOD            = 402,

    [StringValue("Fish")]
    FISH                    = 403,

    [StringValue("Cabbage")]
    CABBAGE                 = 404,

    [StringValue("Carrot")]
    CARROT                  = 405,

    [StringValue("BreadCake")]
    BREAD_CAKE              = 406,

    [StringValue("TomatoSoup")]
    TOMATO_SOUP             = 407,

    [StringValue("FishingRod")]
    FISHING_ROD             = 408,

    [StringValue("Magnet")]
    MAGNET                  = 409,

    [StringValue("MagnetFishingRod")]
    MAGNET_FISHING_ROD      = 410,

    [StringValue("Leafs")]
    LEAFS                   = 411,

    [StringValue("Mask")]
    MASK                    = 412,

    [StringValue("Feather")]
    FEATHER                 = 413,

    [StringValue("Jabberwocky")]
    JABBERWOCKY             = 414,

    [StringValue("Gold")]
    GOLD                    = 415,

    [StringValue("Sword1")]
    SWORD_JABBERWOCKY       = 416,

    [StringValue("TribeCostume")]
    TRIBESMEN_COSTUME       = 417,

    [StringValue("Pick")]
    PICK                    = 418,

    [StringValue("FloorBoard")]
    FLOOR_BOARD             = 419,

    [StringValue("StickSword")]
    STICK_SWORD             = 420,

    /// <summary>
    /// FISH_SWORD carries the same text as FISH (403), so only the numeric value tells the two
    /// apart.
    /// </summary>
    [StringValue("Fish")]
    FISH_SWORD              = 421,

    [StringValue("SpyGlass")]
    SPY_GLASS               = 501,

    [StringValue("Valve")]
    VALVE                   = 502,

    /// <summary>
    /// AXE2 (503) is a separate member from AXE (101), with its own text.
    /// </summary>
    [StringValue("Axe2")]
    AXE2                    = 503,

    [StringValue("Gear")]
    GEAR                    = 504,

    [StringValue("EnginePipe")]
    ENGINE_PIPE             = 505,

    [StringValue("MugEmpty")]
    EMPTY_MUG               = 506,

    [StringValue("MugFull")]
    FULL_MUG                = 507,

    [StringValue("PlateEmpty")]
    EMPTY_PLATE             = 508,

    [StringValue("PlateFull")]
    FULL_PLATE              = 509,

    [StringValue("Porridge")]
    PORRIDGE                = 510,

    [StringValue("CannonShell")]
    CANNON_SHELL            = 511,

    [StringValue("ShieldBattery")]
    SHIELD_BATTERY          = 512,

    [StringValue("HealthPack")]
    HEALTH_PACK             = 513,

    [StringValue("Milk")]
    MILK                    = 514,

    [StringValue("Extinguisher")]
    EXTINGUISHER            = 515,

    [StringValue("CaptainKey")]
    CAPTAIN_KEY             = 516,

    [StringValue("GridShot")]
    NET_GUN                 = 517,

    [StringValue("PanCap")]
    PAN_CAP                 = 518,

    /// <summary>
    /// The 6xx block starts at 601 and runs without gaps to 608.
    /// </summary>
    [StringValue("EmptyBucket")]
    EMPTY_BUCKET            = 601,

    [StringValue("FullBucket")]
    FULL_BUCKET             = 602,

    [StringValue("Pincers")]
    PINCERS                 = 603,

    [StringValue("IceSword")]
    ICE_SWORD               = 604,

    [StringValue("Candlestick")]
    CANDLESTICK             = 605,

    [StringValue("Arrow")]
    ARROW                   = 606,

    [StringValue("Stone")]
    STONE                   = 607,

    [StringValue("Maul")]
    HAMMER                  = 608,   
 
    /// <summary>
    /// HORN, GOLDEN_GOBLET and LANTERN take 1–3, below every block above, even though they come
    /// after HAMMER in the source.
    /// </summary>
    [StringValue("Horn")]
    HORN                    = 1,

    [StringValue("GoldenGoblet")]
    GOLDEN_GOBLET           = 2,

    [StringValue("Flashlight")]
    LANTERN                 = 3
}
