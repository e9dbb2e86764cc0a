/*
 * Blocks or lets the viking pass through this object's 2D colliders depending on whether every
 * child Condition is satisfied. It re-checks each frame and calls Physics2D.IgnoreCollision only
 * when the wanted state changes.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ConstructedConditionCollider : MonoBehaviour {
    public bool openIfSatisfied = false;
    List<Condition> conditions;
    List<Collider2D> colliders;
    /// <summary>
    /// Starts as closed without calling Switch, so default collisions stand until MustBeClosed
    /// first returns false.
    /// </summary>
    bool closed = true;

    void Awake() {
        conditions = this.GetComponentsInMyChildren<Condition>();
        colliders = GetComponents<Collider2D>().ToList();
    }

    bool MustBeClosed() {
        // All over an empty list yields true, so with no conditions the result depends only on
        // openIfSatisfied.
        return conditions.All(c => c.Satisfied()) != openIfSatisfied;
    }

    void Switch(bool on) {
        SceneManager.viking.GetComponents<Collider2D>().ToList().ForEach(c => {
            colliders.ForEach(c2 => {
                Physics2D.IgnoreCollision(c, c2, !on);
            });
        });
    }

    void Update() {
        if (closed != MustBeClosed()) {
            closed = MustBeClosed();
            Switch(closed);
        }
    }
}
