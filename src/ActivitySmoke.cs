/*
 * Returns this object to the pool through PoolManager when Finish is called, rather than
 * destroying it.
 */
using UnityEngine;

public class ActivitySmoke : MonoBehaviour
{
    void Finish()
    {
        PoolManager.ReturnGameObject(gameObject);
    }
}
