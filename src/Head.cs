/*
 * Reports head hits from MovingObstacles objects that carry a HeadHitter, passing that hitter's
 * death to vikingDeath.HeadHit.
 */
using UnityEngine;

public class Head : MonoBehaviour
{
    private int movingObstaclesLayer;

    // Use this for initialization
    private void Awake()
    {
        // NameToLayer returns -1 for an unknown layer name, so no object would match.
        this.movingObstaclesLayer = LayerMask.NameToLayer("MovingObstacles");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == this.movingObstaclesLayer)
        {
            HeadHitter component = other.gameObject.GetComponent<HeadHitter>();
            if (component != null)
            {
                SceneManager.vikingDeath.HeadHit(component.death);
            }
        }
    }
}
