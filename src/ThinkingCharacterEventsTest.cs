/*
 * Logs each start and end of thinking by the ThinkingCharacter on SceneManager.viking.
 */
using UnityEngine;

public class ThinkingCharacterEventsTest : MonoBehaviour
{
    public ThinkingCharacterEventsTest()
    {
    }

    private void OnSigurdStartThinking(string thought)
    {
        Debug.Log("Sigurd thinks: " + thought);
    }

    private void OnSigurdEndThinking(string thought)
    {
        Debug.Log("Sigurd ends to think: " + thought);
    }

    private void Awake()
    {
        // Subscribes in Awake, so SceneManager.viking must already be set and carry a
        // ThinkingCharacter at that point.
        SceneManager.viking.GetComponent<ThinkingCharacter>().onStartThinking += OnSigurdStartThinking;
        SceneManager.viking.GetComponent<ThinkingCharacter>().onEndThinking += OnSigurdEndThinking;
    }

    protected void OnDestroy()
    {
        // Looks the component up again on the viking to remove the same two handlers.
        SceneManager.viking.GetComponent<ThinkingCharacter>().onStartThinking -= OnSigurdStartThinking;
        SceneManager.viking.GetComponent<ThinkingCharacter>().onEndThinking -= OnSigurdEndThinking;
    }
}
