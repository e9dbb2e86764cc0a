/*
 * Marker whose maxCount caps a prefab's pool in PoolManager.
 */
using UnityEngine;
public class Limited : MonoBehaviour
{
    public int maxCount;
}
