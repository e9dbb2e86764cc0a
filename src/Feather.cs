/*
 * Keeps a collectable feather hidden and frozen until it is shown, then lets it fall and offers it
 * for pickup once it has slowed down.
 */
using UnityEngine;

public class Feather : ItemInitScript
{
    public MeshRenderer renderer;
    public Collider2D collider;
    public Rigidbody2D rigidBody;

    public bool IsVisible
    {
        get { return renderer.enabled; }
    }

    public void Hide()
    {
        renderer.enabled = false;
        collider.enabled = false;
        // Kinematic while hidden so it stays in place instead of falling unseen; Show makes it
        // dynamic again.
        rigidBody.isKinematic = true;
    }

    public void Show()
    {
        renderer.enabled = true;
        collider.enabled = true;
        rigidBody.isKinematic = false;
    }

    public override ActivationResult Predict ()
    {
        return gameObject.activeSelf && 
               renderer.enabled &&
               rigidBody.velocity.magnitude < 1.0f 
                ? ActivationResult.Successful 
                : ActivationResult.Default;
    }
}
