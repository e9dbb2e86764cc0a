/// <summary>
/// Reports first-level achievements from deaths and facts: the first viking death reports one
/// achievement and sets alreadyDied, and finding the weapon reports another only if no death has
/// come before it.
/// </summary>
public class AchievementsLevel1 : Achievements {
    private bool alreadyDied;

    void Start() {
        SceneManager.vikingDeath.OnDeath += ReportFirstDeath;
        LevelManager.Instance.OnFactDone += RespondToFact;
    }

    void OnDestroy() {
        SceneManager.vikingDeath.OnDeath -= ReportFirstDeath;
        if (LevelManager.Instance != null) {
            LevelManager.Instance.OnFactDone -= RespondToFact;
        }
    }

    private void RespondToFact(Fact fact) {
        switch (fact) {
            case Fact.WeaponFounded:
                if (!alreadyDied) {
                    Report(STRAIGHT_TO_ACTION_ID);
                }
                break;
        }
    }

    private void ReportFirstDeath(StoryEventName death) {
        if (!alreadyDied) {
            Report(FIRST_DEATH_ID);
            // Set after reporting, so later deaths report nothing.
            alreadyDied = true;
        }
    }
}
