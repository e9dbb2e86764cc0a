/// <summary>
/// Reports fifth-level achievements from story events and one fact. A death by the enemy ship sets
/// killedInAirBattle, and on the third ship attack the sky achievement is reported only if that
/// flag is still false. Order matters: a death recorded after the third attack no longer blocks it.
/// </summary>
public class AchievementsLevel5 : Achievements {
    /// <summary>
    /// Once set, stays true for the life of this component.
    /// </summary>
    private bool killedInAirBattle;

    void Start() {
        LevelManager.Instance.OnFactDone += RespondToFact;
        GameDataManager.Instance.OnStoryEventOpened += RespondToStoryEvent;
    }

    void OnDestroy() {
        if (LevelManager.Instance != null) {
            LevelManager.Instance.OnFactDone -= RespondToFact;
        }

        if (GameDataManager.Instance != null) {
            GameDataManager.Instance.OnStoryEventOpened -= RespondToStoryEvent;
        }
    }

    private void RespondToStoryEvent(StoryEventName storyEvent) {
        switch (storyEvent) {
            case StoryEventName.VampireKilled:
                Report(KILL_VAMPIRE_ID);
                break;
            case StoryEventName.WarlockStaffBroken:
                Report(BLACK_MAGIC_ID);
                break;
            case StoryEventName.WarlockFight:
                Report(ZOYE_DEATH_ID);
                break;
            case StoryEventName.KilledByEnemyShip:
                // Only records the death; nothing is reported here.
                killedInAirBattle = true;
                break;
            case StoryEventName.BiggsAndWedgeAlive:
                Report(SHIP_FIRE_EXT_ID);
                break;
        }
    }

    private void RespondToFact(Fact fact) {
        switch (fact) {
            case Fact.ThirdShipAttack:
                if (!killedInAirBattle) {
                    Report(SKY_WOLF_ID);
                }
                break;
        }
    }
}
