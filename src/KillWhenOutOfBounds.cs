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

    void Start()
    {
        // The first check runs after 1 second, then every 5 seconds, until the object leaves every
        // bounds rect.
        InvokeRepeating("Check", 1, 5.0f);
    }

	void Check()
    {
        if (!bounds.Any(b => b.Contains(transform.position)))
        {
            // The object goes back to the pool and its checks stop; Start will not run again when
            // it is reused.
            PoolManager.ReturnGameObject(gameObject);
            CancelInvoke();
        }
    }
}
