/*
 * Reports fourth-level achievements from story events, one fact and dialogue endings. After each
 * dialog ends, it checks whether all four listed tribesmen dialogues have been used. Once they
 * have, it reports and unsubscribes, so the check stops running. The Jabberwocky outcomes and the
 * bard fact report directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchievementsLevel4 : Achievements {
    private List<string> tribesmenDialogues = new List<string>() {
        "aborigen_1", "aborigen_2", "aborigen_3", "aborigen_4"
    };

    void Start() {
        LevelManager.Instance.OnFactDone += RespondToFact;
        GameDataManager.Instance.OnStoryEventOpened += RespondToStoryEvent;
        DialogManager.onDialogEnded += CheckAborigensDialogue;
    }

    void OnDestroy() {
        if (LevelManager.Instance != null) {
            LevelManager.Instance.OnFactDone -= RespondToFact;
        }

        if (GameDataManager.Instance != null) {
            GameDataManager.Instance.OnStoryEventOpened -= RespondToStoryEvent;
        }

        DialogManager.onDialogEnded -= CheckAborigensDialogue;
    }

    private void CheckAborigensDialogue() {
        // All is true only when every key is marked used; e.g. with three of the four used it is
        // false, and the check repeats after the next dialog.
        bool allTribesmenDialoguesUsed = tribesmenDialogues.All(dialogue => SceneManager.Dialogs.script.used(dialogue));

        if (allTribesmenDialoguesUsed) {
            Report(TALKS_IN_QUEUE_ID);
            DialogManager.onDialogEnded -= CheckAborigensDialogue;
        }
    }

    private void RespondToStoryEvent(StoryEventName storyEvent) {
        switch (storyEvent) {
            case StoryEventName.HerbivorousJabberWocky:
                Report(JABB_HERB_ID);
                break;
            case StoryEventName.PredatorJabberWocky:
                Report(JABB_PREDATOR_ID);
                break;
        }
    }

    private void RespondToFact(Fact fact) {
        switch (fact) {
            case Fact.BardBroughtJabberwocky:
                Report(MUTAL_FRIEND_ID);
                break;
        }
    }
}
