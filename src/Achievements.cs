using UnityEngine;

public abstract class Achievements : MonoBehaviour {
    public static readonly AchievementId FIRST_DEATH_ID = new AchievementId("grp.first_death", "GPGS_ACHIEVEMENT_FIRST_DEATH");
    public static readonly AchievementId RISE_AND_SHINE_ID = new AchievementId("grp.rise_and_shine", "GPGS_ACHIEVEMENT_RISE_AND_SHINE");
    public static readonly AchievementId FIRE_PROOF_ID = new AchievementId("grp.fire_proof", "GPGS_ACHIEVEMENT_FIRE_PROOF");
    public static readonly AchievementId SKY_WOLF_ID = new AchievementId("grp.sky_woolf", "GPGS_ACHIEVEMENT_SKY_WOLF");
    public static readonly AchievementId ALL_STORIES_ID = new AchievementId("grp.all_stories", "GPGS_ACHIEVEMENT_ALL_STORIES");
    public static readonly AchievementId CHATTERBOX_ID = new AchievementId("grp.chaterbox", "GPGS_ACHIEVEMENT_CHATTERBOX");
    public static readonly AchievementId STRAIGHT_TO_ACTION_ID = new AchievementId("grp.straight_to_action", "GPGS_ACHIEVEMENT_STRAIGHT_TO_ACTION");
    public static readonly AchievementId RED_KNIGHT_ALIVE_ID = new AchievementId("grp.red_knight_alive", "GPGS_ACHIEVEMENT_RED_KNIGHT_ALIVE");
    public static readonly AchievementId RED_KNIGHT_DEAD_ID = new AchievementId("grp.red_knight_dead", "GPGS_ACHIEVEMENT_RED_KNIGHT_DEAD");
    public static readonly AchievementId DRAGON_ALIVE_ID = new AchievementId("grp.dragon_alive", "GPGS_ACHIEVEMENT_DRAGON_ALIVE");
    public static readonly AchievementId DRAGON_DEAD_ID = new AchievementId("grp.dragon_dead", "GPGS_ACHIEVEMENT_DRAGON_DEAD");
    public static readonly AchievementId LAVA_SURFER_ID = new AchievementId("grp.lava_surfer", "GPGS_ACHIEVEMENT_LAVA_SURFER");
    public static readonly AchievementId CLOSE_TO_FLAME_ID = new AchievementId("grp.close_to_flame", "GPGS_ACHIEVEMENT_CLOSE_TO_FLAME");
    public static readonly AchievementId HAMSTER_DEATH_ID = new AchievementId("grp.hamster_death", "GPGS_ACHIEVEMENT_HAMSTER_DEATH");
    public static readonly AchievementId BARD_LIKE_ID = new AchievementId("grp.bard_like", "GPGS_ACHIEVEMENT_BARD_LIKE");
    public static readonly AchievementId BARD_DISLIKE_ID = new AchievementId("grp.bard_dislike", "GPGS_ACHIEVEMENT_BARD_DISLIKE");
    public static readonly AchievementId TIME_LOOP_ID = new AchievementId("grp.time_loop", "GPGS_ACHIEVEMENT_TIME_LOOP");
    public static readonly AchievementId ROOF_SCENERY_ID = new AchievementId("grp.roof_scenery", "GPGS_ACHIEVEMENT_ROOF_SCENERY");
    public static readonly AchievementId MUTAL_FRIEND_ID = new AchievementId("grp.mutal_friend", "GPGS_ACHIEVEMENT_MUTAL_FRIEND");
    public static readonly AchievementId TALKS_IN_QUEUE_ID = new AchievementId("grp.talks_in_queue", "GPGS_ACHIEVEMENT_TALKS_IN_QUEUE");
    public static readonly AchievementId JABB_HERB_ID = new AchievementId("grp.jabb_herb", "GPGS_ACHIEVEMENT_JABB_HERB");
    public static readonly AchievementId JABB_PREDATOR_ID = new AchievementId("grp.jabb_predator", "GPGS_ACHIEVEMENT_JABB_PREDATOR");
    public static readonly AchievementId BLACK_MAGIC_ID = new AchievementId("grp.black_magic", "GPGS_ACHIEVEMENT_BLACK_MAGIC");
    public static readonly AchievementId ZOYE_DEATH_ID = new AchievementId("grp.zoye_death", "GPGS_ACHIEVEMENT_ZOYE_DEATH");
    public static readonly AchievementId KILL_VAMPIRE_ID = new AchievementId("grp.kill_vampire", "GPGS_ACHIEVEMENT_KILL_VAMPIRE");
    public static readonly AchievementId SHIP_FIRE_EXT_ID = new AchievementId("grp.ship_fire_ext", "GPGS_ACHIEVEMENT_SHIP_FIRE_EXT");
    public static readonly AchievementId ELFS_WIN_ID = new AchievementId("grp.elfs_win", "GPGS_ACHIEVEMENT_ELFS_WIN");
    public static readonly AchievementId ORCS_WIN_ID = new AchievementId("grp.orcs_win", "GPGS_ACHIEVEMENT_ORCS_WIN");
    public static readonly AchievementId ALLIANCE_WIN_ID = new AchievementId("grp.alliance_win", "GPGS_ACHIEVEMENT_ALLIANCE_WIN");
    public static readonly AchievementId UNDEADS_ID = new AchievementId("grp.undeads_win", "GPGS_ACHIEVEMENT_UNDEADS_WIN");
    public static readonly AchievementId FIREWOOD_ID = new AchievementId("grp.firewood", "GPGS_ACHIEVEMENT_FIREWOOD");
    public static readonly AchievementId MATRIX_ID = new AchievementId("grp.matrix", "GPGS_ACHIEVEMENT_MATRIX");

    public static void Report(AchievementId achevementId, float progress = 100f) 
    {
        Debug.LogFormat("REPORT ACHIEVEMENT {0}, progress {1}", achevementId.value, progress);
        #if UNITY_ANDROID
                Social.ReportProgress(achevementId.value, progress, success => { });
        #else
                Social.ReportProgress(achevementId.value, progress, null);
        #endif
    }

    public static void ResetAchievement(AchievementId achevementId) {
        #if UNITY_ANDROID
                Social.ReportProgress(achevementId.value, 0, success => { });
        #else
                Social.ReportProgress(achevementId.value, 0, null);
        #endif
    }

    public static void ResetAllAchievements() {
        ResetAchievement(FIRST_DEATH_ID);
        ResetAchievement(RISE_AND_SHINE_ID);
        ResetAchievement(FIRE_PROOF_ID);
        ResetAchievement(SKY_WOLF_ID);
        ResetAchievement(ALL_STORIES_ID);
        ResetAchievement(CHATTERBOX_ID);
        ResetAchievement(STRAIGHT_TO_ACTION_ID);
        ResetAchievement(RED_KNIGHT_ALIVE_ID);
        ResetAchievement(RED_KNIGHT_DEAD_ID);
        ResetAchievement(DRAGON_ALIVE_ID);
        ResetAchievement(DRAGON_DEAD_ID);
        ResetAchievement(LAVA_SURFER_ID);
        ResetAchievement(CLOSE_TO_FLAME_ID);
        ResetAchievement(HAMSTER_DEATH_ID);
        ResetAchievement(BARD_LIKE_ID);
        ResetAchievement(BARD_DISLIKE_ID);
        ResetAchievement(TIME_LOOP_ID);
        ResetAchievement(ROOF_SCENERY_ID);
        ResetAchievement(MUTAL_FRIEND_ID);
        ResetAchievement(TALKS_IN_QUEUE_ID);
        ResetAchievement(JABB_HERB_ID);
        ResetAchievement(JABB_PREDATOR_ID);
        ResetAchievement(BLACK_MAGIC_ID);
        ResetAchievement(ZOYE_DEATH_ID);
        ResetAchievement(KILL_VAMPIRE_ID);
        ResetAchievement(SHIP_FIRE_EXT_ID);
        ResetAchievement(ELFS_WIN_ID);
        ResetAchievement(ORCS_WIN_ID);
        ResetAchievement(ALLIANCE_WIN_ID);
        ResetAchievement(UNDEADS_ID);
        ResetAchievement(FIREWOOD_ID);
        ResetAchievement(MATRIX_ID);
        Social.ShowAchievementsUI();
    }

    public static void ShowAchievements() {
        Social.ShowAchievementsUI();
    }
}
