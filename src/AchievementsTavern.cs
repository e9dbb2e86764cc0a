/*
 * Reports tavern achievements for waking up, for hearing every chapter-one dialogue, and for
 * having opened every key chapter-one story event. On Start it checks the saved story flags once,
 * then collects the fact values of every SetFactWithStringValue in the scene as the dialogues to
 * watch. Each DialogueTold fact carries a semicolon-separated string of told dialogues, which is
 * compared as a set against that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AchievementsTavern : Achievements {
    private HashSet<string> dialoguesChapter1ToObserve;
    private readonly List<StoryEventName> chapter1keyStoryEvents = new List<StoryEventName>()
    {
        StoryEventName.KilledByRedKnight, 
        StoryEventName.RedKnightSurvives, 
        StoryEventName.RedKnightDies, 
        StoryEventName.KilledDragon, 
        StoryEventName.SparedDragon, 
        StoryEventName.KilledByGreenKnightInFightVariation1, 
        StoryEventName.KilledByGreenKnightInFightVariation2, 
        StoryEventName.EggFound, 
        StoryEventName.BardLike,
        StoryEventName.BardDislike,
        StoryEventName.HerbivorousJabberWocky,
        StoryEventName.PredatorJabberWocky,
        StoryEventName.VampireKilled,
        StoryEventName.WarlockFight,
        StoryEventName.WarlockStaffBroken,
        StoryEventName.AllianceArmyAttacked,
        StoryEventName.UndeadArmyAttacked,
        StoryEventName.ElvesArmyAttacked,
        StoryEventName.OrcsArmyAttacked,
        StoryEventName.VampireSlayer
    };

    void Start() {
        LevelManager.Instance.OnFactDone += RespondToFact;

        CheckChapter1Completed();

        // Duplicate values across components collapse into a single entry.
        dialoguesChapter1ToObserve = new HashSet<string>(FindObjectsOfType<SetFactWithStringValue>().Select(component => component.factValue));
    }

    void OnDestroy() {
        if (LevelManager.Instance != null) {
            LevelManager.Instance.OnFactDone -= RespondToFact;
        }
    }

    private void RespondToFact(Fact fact) {
        switch (fact) {
            case Fact.WokeUpInTavern:
                Report(RISE_AND_SHINE_ID);
                break;
            case Fact.DialogueTold:
                string dialoguesStr = LevelManager.GetFactValue(fact) as string;
                HashSet<string> dialoguesToCompare = new HashSet<string>(dialoguesStr.Split(';'));

                // SetEquals ignores order and repeats but needs the same members; e.g. "a;b;a"
                // matches a watch list of {a, b}, while "a;b;c" does not.
                if (dialoguesToCompare.SetEquals(dialoguesChapter1ToObserve)) {
                    Report(CHATTERBOX_ID);
                }
                break;
        }
    }

    private void CheckChapter1Completed() {
        // All twenty listed events must be marked opened in the saved game state to report.
        bool allPassed = chapter1keyStoryEvents.All(se => GameDataManager.Instance.gameState.storyEventsOpened[se] == true);
        if (allPassed) {
            Report(ALL_STORIES_ID);
        }
    }
}
