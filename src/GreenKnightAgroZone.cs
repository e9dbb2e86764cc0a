/*
 * Notifies the scene's green knight when the viking enters this trigger, but only when every
 * listed fact is already set in the level. A null or empty condition list counts as satisfied.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreenKnightAgroZone : MonoBehaviour
{
    public List<Fact> condition;
    private GreenKnight greenKnight;

    void Start()
    {
        // FindObjectOfType returns a single instance, so only that knight is told.
        greenKnight = FindObjectOfType<GreenKnight>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (ReferenceEquals(coll.gameObject, SceneManager.viking))
        {
            if (CheckFactsDone())
            {
                greenKnight.SeeViking();
            }
        }
    }

    private bool CheckFactsDone()
    {
        if (condition != null)
        {
            for (int i = 0; i < condition.Count; i++)
            {
                if (!LevelManager.ContainsFact(condition[i]))
                {
                    return false;
                }
            }
        }

        return true;
    }
}
