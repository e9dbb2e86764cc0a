/*
 * Saves a checkpoint when LevelManager reports the chosen fact done. It subscribes in Start and
 * unsubscribes on destroy if the manager still exists.
 */
using UnityEngine;

public class FactCheckpoint : MonoBehaviour
{
    public Fact fact;

    void Start()
    {
        LevelManager.Instance.OnFactDone += OnFactDone;
    }

    void OnFactDone(Fact fact)
    {
        if (fact == this.fact)
        {
            LevelManager.Instance.OnCheckPoint("Fact done: " + fact, false);
        }
    }

    protected void OnDestroy()
    {
        if ( LevelManager.Instance != null )
            LevelManager.Instance.OnFactDone -= OnFactDone;
    }
}
