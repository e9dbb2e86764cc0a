/*
 * Returns its object to the pool lifeTime seconds after starting. It also registers LifeStart as
 * this object's after-spawn action in PoolManager.
 */
using System.Collections;
using UnityEngine;

public class LifeTimeLimited : MonoBehaviour
{
    public float lifeTime;

    void Start()
    {
        PoolManager.afterSpawnActions[this.gameObject] = () => LifeStart();
        LifeStart();
    }

    void LifeStart()
    {
        StartCoroutine(DieByTime());
    }

    IEnumerator DieByTime()
    {
        yield return new WaitForSeconds(lifeTime);
        PoolManager.ReturnGameObject(this.gameObject);
    }
}
