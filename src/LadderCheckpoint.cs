/*
 * Marks one point of a parent Ladder's path; Ladder reads only its position.
 */
using UnityEngine;

public class LadderCheckpoint : MonoBehaviour
{
    public int index;
}
