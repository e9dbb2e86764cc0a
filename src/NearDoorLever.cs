/*
 * Makes the viking think NEAR_DOOR_LEVER when he enters this trigger, as long as the bowlder lever
 * is not switched and the last ending was Bowlder. When he starts thinking that thought, it
 * records SigurdThoughtAboutDoorLever and unsubscribes, so the fact is recorded once.
 */
using UnityEngine;
using System;

public class NearDoorLever : MonoBehaviour
{
    ThinkingCharacter vikingThinkScript;

    void Start()
    {
        vikingThinkScript = SceneManager.viking.GetComponent<ThinkingCharacter>();

        // Declared as null first so the lambda can refer to itself when it unsubscribes.
        Action<string> afterLeverThought = null;

        afterLeverThought = (result) =>
        {
            // The handler fires for every thought, so it compares against this thought's string
            // value.
            if (result.Equals(Thoughts.NEAR_DOOR_LEVER.GetStringValue()))
            {
                LevelManager.SetFact(Fact.SigurdThoughtAboutDoorLever, true);
                vikingThinkScript.onStartThinking -= afterLeverThought;
            }
        };

        vikingThinkScript.onStartThinking += afterLeverThought;
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == SceneManager.viking
            && !LevelManager.ContainsFact(Fact.BowlderLeverSwitched)
            && Singleton<LevelManager>.Instance.GetLastEndingName() == StoryEventName.Bowlder)
        {
            vikingThinkScript.Think(Thoughts.NEAR_DOOR_LEVER, true);
        }
    }
}
