/*
 * Counts each OnOutOfMushrooms event from the jump mushrooms and, from the fifth on, offers help
 * for as long as the GetIntoTown fact is not set. Accepting in the dialog teleports the viking to
 * teleportPoint behind a camera flash.
 */
using UnityEngine;
using Prime;

public class MushroomsHelper : MonoBehaviour
{
    [SerializeField]
    private JumpMushrooms mushrooms;
    [SerializeField]
    private Transform teleportPoint;
    
    private uint fallsCount;
    private const int NUMBER_OF_ATTEMPS = 5;
    private const string MUSHROOMS_DIALOG = "ragnarMushrooms";
    
    private void OnEnable()
    {
        mushrooms.OnOutOfMushrooms += CheckHelp;
    }
    
    private void OnDisable()
    {
        mushrooms.OnOutOfMushrooms -= CheckHelp;
    }

    private void Teleport()
    {
        var flashEffect = Camera.main.GetComponent<FlashEffect>();
        flashEffect.Flash();
        
        SceneManager.viking.transform.position = teleportPoint.transform.position;
    }
    
    private void CheckHelp()
    {
        fallsCount++;
        
        // Example: events one to four only add to the count, and the fifth and every later one
        // open the dialog again while the fact is absent.
        if (fallsCount >= NUMBER_OF_ATTEMPS && !LevelManager.ContainsFact(Fact.GetIntoTown))
        {
            bool needHelp = false;
            // needHelp is set by the first callback and read by the last, so the teleport runs
            // only if the first one fired.
            SceneManager.Dialogs.script.many(MUSHROOMS_DIALOG, delegate(string result)
            {
                needHelp = true;
            }, null, delegate
            {
                if (needHelp)
                {
                    Teleport();
                }
            });
        }
    }
}
