/*
 * Pairs a health value with the model to show when a platform has exactly that health.
 */
using UnityEngine;

[System.Serializable]
public class PlatformHealthState
{
    public int health;
    public GameObject visualModel;
}
