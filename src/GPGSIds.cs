/// <summary>
/// Groups thirty-two achievement identifiers as string constants in a static class, so they are
/// used by name and never instantiated. Because they are const, their text is copied into each
/// calling assembly at compile time. A changed value takes effect there only after those callers
/// are rebuilt. Each constant's text is distinct, so no two achievements share an identifier.
/// </summary>
public static class GPGSIds {
    /// <summary>
    /// Call sites refer to the lower-case achievement_ field name in source, while the string value
    /// is what the constant actually holds.
    /// </summary>
    public const string achievement_sky_wolf = "ACHIEVEMENT_ID_PLACEHOLDER_01";
    public const string achievement_devampirization = "ACHIEVEMENT_ID_PLACEHOLDER_02";
    public const string achievement_war_stories = "ACHIEVEMENT_ID_PLACEHOLDER_03";
    public const string achievement_he_will_remember_this = "ACHIEVEMENT_ID_PLACEHOLDER_04";
    public const string achievement_fireproof = "ACHIEVEMENT_ID_PLACEHOLDER_05";
    public const string achievement_who_is_your_friend = "ACHIEVEMENT_ID_PLACEHOLDER_06";
    public const string achievement_firewood = "ACHIEVEMENT_ID_PLACEHOLDER_07";
    public const string achievement_what_a_scenery = "ACHIEVEMENT_ID_PLACEHOLDER_08";
    public const string achievement_the_alliance = "ACHIEVEMENT_ID_PLACEHOLDER_09";
    public const string achievement_queue_talks = "ACHIEVEMENT_ID_PLACEHOLDER_10";
    public const string achievement_always_make_friends_with_bards = "ACHIEVEMENT_ID_PLACEHOLDER_11";
    public const string achievement_sword_and_cloak = "ACHIEVEMENT_ID_PLACEHOLDER_12";
    public const string achievement_close_to_flame = "ACHIEVEMENT_ID_PLACEHOLDER_13";
    public const string achievement_straight_to_action = "ACHIEVEMENT_ID_PLACEHOLDER_14";
    public const string achievement_dragons_head = "ACHIEVEMENT_ID_PLACEHOLDER_15";
    public const string achievement_sad_knight_ballad = "ACHIEVEMENT_ID_PLACEHOLDER_16";
    public const string achievement_death_and_despair = "ACHIEVEMENT_ID_PLACEHOLDER_17";
    public const string achievement_no_ones_left_behind = "ACHIEVEMENT_ID_PLACEHOLDER_18";
    public const string achievement_chatterbox = "ACHIEVEMENT_ID_PLACEHOLDER_19";
    public const string achievement_black_magic = "ACHIEVEMENT_ID_PLACEHOLDER_20";
    public const string achievement_matrix = "ACHIEVEMENT_ID_PLACEHOLDER_21";
    public const string achievement_not_just_songs = "ACHIEVEMENT_ID_PLACEHOLDER_22";
    public const string achievement_first_death = "ACHIEVEMENT_ID_PLACEHOLDER_23";
    public const string achievement_songs_of_quelsilvesti = "ACHIEVEMENT_ID_PLACEHOLDER_24";
    public const string achievement_herbivourous_jabberwocky = "ACHIEVEMENT_ID_PLACEHOLDER_25";
    public const string achievement_lavasurfer = "ACHIEVEMENT_ID_PLACEHOLDER_26";
    public const string achievement_timeloop = "ACHIEVEMENT_ID_PLACEHOLDER_27";
    public const string achievement_predator_jabberwocky = "ACHIEVEMENT_ID_PLACEHOLDER_28";
    public const string achievement_rise_and_shine = "ACHIEVEMENT_ID_PLACEHOLDER_29";
    public const string achievement_hamster_death = "ACHIEVEMENT_ID_PLACEHOLDER_30";
    public const string achievement_great_victory_of_the_horde = "ACHIEVEMENT_ID_PLACEHOLDER_31";
    /// <summary>
    /// achievement_all_the_stories is the last entry. A new achievement needs a new const whose
    /// text is not used above, since two equal texts could not be told apart.
    /// </summary>
    public const string achievement_all_the_stories = "ACHIEVEMENT_ID_PLACEHOLDER_32";
}
