/*
 * Handles a pooled arrow. Shot makes it dynamic, applies force along its right axis and then turns
 * it each physics step to face its velocity. A trigger contact while descending kills the viking,
 * or on layer 10 sticks the arrow kinematic and returns it to the pool five seconds later.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(KillWhenOutOfBounds))]
public class ElfArrow : MonoBehaviour
{
    const float COLLISION_KILL_TIME = 5f;
    public new Rigidbody2D rigidbody;

    public void Shot(float force)
    {
        rigidbody.isKinematic = false;
        rigidbody.AddForce(transform.right * force);
        StartCoroutine(CorrectRotationRoutine());
    }

    IEnumerator CorrectRotationRoutine()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            // Keeps the arrow pointing along its flight direction after each physics step.
            transform.right = rigidbody.velocity.normalized;    
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Contacts count only while it is still flying and pointing downward, so the rising part
        // of the arc passes through.
        if (!rigidbody.isKinematic && transform.right.y < 0)
        {
            if (SceneManager.viking == coll.gameObject)
            {
                SceneManager.vikingDeath.Die(StoryEventName.OutOfBounds);
            }
            else if (coll.gameObject.layer == 10)
            {
                Collide();
            }
        }
    }

    void Collide()
    {
        // Stopping the rotation loop keeps a stuck arrow at the angle it hit.
        StopAllCoroutines();
        rigidbody.isKinematic = true;
        StartCoroutine(KillRoutine());
    }

    IEnumerator KillRoutine()
    {
        yield return new WaitForSeconds(COLLISION_KILL_TIME);
        PoolManager.ReturnGameObject(this.gameObject);
    }
}
