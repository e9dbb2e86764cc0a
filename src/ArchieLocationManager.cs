/*
 * Collects the dialogue locations among its children once, then returns the first whose fail
 * matches, or null if none does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArchieLocationManager : MonoBehaviour
{
    private List<ArchieDialogueLocation> locations;
    
    void Awake()
    {
        locations = GetComponentsInChildren<ArchieDialogueLocation>().ToList();
    }

    public ArchieDialogueLocation GetLocationForFail(Fail fail)
    {
        return locations.FirstOrDefault(x => x.fail == fail);
    }
}
