/*
 * Counts hazard hits during the second level and reports achievements from them and from story
 * outcomes. Fireball and lava-rock hits build up through fact events. When the flight to the
 * dragon ends, those counters and the platform's remaining health decide two more achievements.
 * The knight and dragon choices each report directly.
 */
using UnityEngine;

public class AchievementsLevel2 : Achievements {
    public VikingFloatingPlatform vikingFloatingPlatform;
    private int fireballHits;
    private int lavaRockHits;
    private const int FIREPROOF_ACHIEVEMENT_COUNT = 10; 
    private const int CLOSE_TO_FLAME_COUNT = 1; 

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
            case StoryEventName.RedKnightDies:
                Report(RED_KNIGHT_DEAD_ID);
                break;
            case StoryEventName.RedKnightSurvives:
                Report(RED_KNIGHT_ALIVE_ID);
                break;
            case StoryEventName.KilledDragon:
                Report(DRAGON_DEAD_ID);
                break;
            case StoryEventName.SparedDragon:
                Report(DRAGON_ALIVE_ID);
                break;
        }
    }

    private void RespondToFact(Fact fact) {
        switch (fact) {
            case Fact.FireballHit:
                fireballHits++;
                // Uses equality, not >=, so the achievement is reported once, on the tenth hit;
                // the eleventh and later hits pass the count.
                if (fireballHits == FIREPROOF_ACHIEVEMENT_COUNT) {
                    Report(FIRE_PROOF_ID);
                }
                break;
            case Fact.LavaRockHit:
                lavaRockHits++;
                break;
            case Fact.SigurdFinishedFlightToDragon:
                // Any single fireball or lava-rock hit before the flight ends rules this out.
                if (fireballHits == 0 && lavaRockHits == 0) {
                    Report(LAVA_SURFER_ID);
                }
                // Reported only when the platform finishes the flight with health exactly 1; an
                // unassigned platform skips the check.
                if (vikingFloatingPlatform != null && vikingFloatingPlatform.platformHealth == CLOSE_TO_FLAME_COUNT) {
                    Report(CLOSE_TO_FLAME_ID);
                }

                break;
        }
    }
}
