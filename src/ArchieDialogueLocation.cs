/*
 * Marks a spot where Archie appears for a given fail, and which way he faces there.
 */
using UnityEngine;

public class ArchieDialogueLocation : MonoBehaviour
{
    public Fail fail;
    public bool faceRight;
}
