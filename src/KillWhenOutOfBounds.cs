using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class KillWhenOutOfBounds : MonoBehaviour
{
    List<Rect> bounds;

    void Awake()
    {
        bounds = LevelBoundsHelper.GetLevelBounds();
    }

    void OnEnable()
    {
        // The first check runs after 1 second, then every 5 seconds, until the object leaves every
        // bounds rect. A pooled object that is reused starts its checks again here.
        if (!IsInvoking("Check"))
            InvokeRepeating("Check", 1, 5.0f);
    }

	void Check()
    {
        if (!bounds.Any(b => b.Contains(transform.position)))
        {
            // The object goes back to the pool and its checks stop; OnEnable starts them again when
            // it is reused.
            PoolManager.ReturnGameObject(gameObject);
            CancelInvoke();
        }
    }
}
