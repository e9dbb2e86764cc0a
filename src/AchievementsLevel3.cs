/// <summary>
/// Maps third-level story events and facts straight to achievement reports, with no counters or
/// state of its own. Handlers are attached in Start and detached in OnDestroy, which checks each
/// singleton for null before detaching.
/// </summary>
public class AchievementsLevel3 : Achievements {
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
            // Both fight variations fall through to one shared report.
            case StoryEventName.KilledByGreenKnightInFightVariation1:
            case StoryEventName.KilledByGreenKnightInFightVariation2:
                Report(HAMSTER_DEATH_ID);
                break;
            case StoryEventName.BardDislike:
                Report(BARD_DISLIKE_ID);
                break;
        }
    }

    private void RespondToFact(Fact fact) {
        switch (fact) {
            case Fact.TimeTravelFinished:
                Report(TIME_LOOP_ID);
                break;
            case Fact.DialogueOnTheRoof:
                Report(ROOF_SCENERY_ID);
                break;
            case Fact.BardLike:
                Report(BARD_LIKE_ID);
                break;
        }
    }
}
