/*
 * Holds the edge points the scroller uses to test and place each tile.
 */
using UnityEngine;

public class MovingBackground : MonoBehaviour
{
    public GameObject leftPoint;
    public GameObject rightPoint;
}
