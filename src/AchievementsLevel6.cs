/// <summary>
/// Reports sixth-level achievements from army story events, arrow hits and inventory picks. Arrow
/// hits are counted until the ice rock melts, which reports an achievement only if none landed.
/// Picked arrows are counted separately toward a threshold of 30. Each attacked army reports the
/// opposing side's win; e.g. an orc attack reports the elves' win.
/// </summary>
public class AchievementsLevel6 : Achievements {
    private int arrowHits;
    private int arrowsPicked;
    private const int ARROWS_FOR_ACHIEVE_COUNT = 30; 

    void Start() {
        LevelManager.Instance.OnFactDone += RespondToFact;
        GameDataManager.Instance.OnStoryEventOpened += RespondToStoryEvent;
        SceneManager.inventory.onPicked += OnItemPick;
    }

    void OnDestroy() {
        if (LevelManager.Instance != null) {
            LevelManager.Instance.OnFactDone -= RespondToFact;
        }

        if (GameDataManager.Instance != null) {
            GameDataManager.Instance.OnStoryEventOpened -= RespondToStoryEvent;
        }

        if (SceneManager.inventory != null) {
            SceneManager.inventory.onPicked -= OnItemPick;
        }
    }

    private void RespondToStoryEvent(StoryEventName storyEvent) {
        switch (storyEvent) {
            case StoryEventName.OrcsArmyAttacked:
                Report(ELFS_WIN_ID);
                break;
            case StoryEventName.ElvesArmyAttacked:
                Report(ORCS_WIN_ID);
                break;
            case StoryEventName.AllianceArmyAttacked:
                Report(UNDEADS_ID);
                break;
            case StoryEventName.UndeadArmyAttacked:
                Report(ALLIANCE_WIN_ID);
                break;
        }
    }

    private void RespondToFact(Fact fact) {
        switch (fact) {
            case Fact.ArrowHit:
                arrowHits++;
                break;
            case Fact.IceRockMelted:
                // Checked only when the rock melts; hits after that don't matter.
                if (arrowHits == 0) {
                    Report(MATRIX_ID);
                }
                break;
        }
    }

    private void OnItemPick(Item item) {
        if (item.Name == ItemName.ARROW) {
            arrowsPicked++;
            // Uses >= rather than ==, so each arrow picked from the 30th on reports again; e.g.
            // picks 30, 31 and 32 each call Report.
            if(arrowsPicked >= ARROWS_FOR_ACHIEVE_COUNT) {
                Report(FIREWOOD_ID);
            }
        }
    }
}
