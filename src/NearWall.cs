/*
 * Has Ragnar think the rope tutorial when the viking enters. When a thought matching NEAR_WALL
 * starts, the listener sets the tutorial fact, records the nearTheWall checkpoint, unsubscribes
 * and disables this trigger so it cannot fire again.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class NearWall : MonoBehaviour
{
    private ThinkingCharacter ragnarThinkScript;

    private void Start()
    {
        ragnarThinkScript = SceneManager.ragnar.GetComponent<ThinkingCharacter>();
        Action<string> doneTutorial = null;
        doneTutorial = (string result) =>
        {
            if (result.Equals(Extensions.GetStringValue(Thoughts.NEAR_WALL)))
            {
                LevelManager.SetFact(Fact.RagnarShowedTutorialAboutTheRope, true);
                Singleton<LevelManager>.Instance.OnCheckPoint("nearTheWall", false);
                ragnarThinkScript.onStartThinking -= doneTutorial;
                GetComponent<Collider2D>().enabled = false;
            }
        };
        ragnarThinkScript.onStartThinking += doneTutorial;
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == SceneManager.viking)
        {
            // This passes a resource path, and the listener reacts only if the reported string
            // equals NEAR_WALL's string value.
            ragnarThinkScript.Think("Characters/Ragnar/Animations/thoughts/Level1/NearWall/NearWallThought");
        }
    }
}
