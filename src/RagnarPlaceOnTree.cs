/*
 * Holds a sleeping Ragnar on the tree. Awake parents him at this object's origin, and Drop turns
 * on physics so both fall. Hitting the Ground layer crashes him, unparents him, resets his
 * rotation and destroys the holder.
 */
using UnityEngine;

public class RagnarPlaceOnTree : MonoBehaviour
{
    Rigidbody2D rigidBody;
    Collider2D circleCollider;
    Ragnar ragnar;

    // Use this for initialization
    void Awake()
    {
        ragnar = FindObjectOfType<Ragnar>();
        // Parenting makes Ragnar move with this body until he is released on landing.
        ragnar.transform.SetParent(transform);
        ragnar.transform.localPosition = Vector3.zero;
        rigidBody = GetComponent<Rigidbody2D>();
        circleCollider = GetComponent<Collider2D>();
    }

    void Start()
    {
        ragnar.Sleep();
    }

    public void Drop()
    {
        rigidBody.isKinematic = false;
        circleCollider.enabled = true;
        ragnar.Fall();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            ragnar.Crash();
            // He is unparented before Destroy, which would otherwise take him down with this
            // object.
            ragnar.transform.SetParent(null);
            ragnar.transform.localRotation = Quaternion.identity;
            Destroy(gameObject);
        }
    }
}
