/*
 * Counts the revivals reported by the linked abyss revival point. From revival number
 * numberOfAttempts on (3 by default), it asks the dialog script to run "ragnarSwim" through its
 * once call. The subscription follows this component's enable state.
 */
using UnityEngine;

public class PlatformsHelper : MonoBehaviour
{
    private const string SWIM_DIALOGUE = "ragnarSwim";

    private int fallsCount = 0;

    [SerializeField]
    private RevivalAbyssPointWithEvent revivalPoint;

    public int numberOfAttempts = 3;

    private void OnEnable()
    {
        revivalPoint.afterRevive += CheckFalls;
    }

    private void OnDisable()
    {
        revivalPoint.afterRevive -= CheckFalls;
    }

    private void CheckFalls()
    {
        fallsCount++;

        if(fallsCount >= numberOfAttempts)
        {
            SceneManager.Dialogs.script.once(SWIM_DIALOGUE);
        }
    }
}
