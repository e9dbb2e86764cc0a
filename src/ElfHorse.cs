/*
 * Holds a waypoint walker reference; Jump only writes a debug log line.
 */
using UnityEngine;

public class ElfHorse : MonoBehaviour
{
    public WayPointWalker walker;

    public void Jump()
    {
        Debug.Log("Horse jump");
    }

    void Start()
    {

    }
}
