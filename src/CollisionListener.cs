/*
 * Relays 2D collision callbacks to public events so other objects can subscribe, with stay
 * reported as enter; also holds a shared ground tag string.
 */
using System;
using UnityEngine;

public class CollisionListener : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D other)
    {
        onCollisionEnter(other);
    }
    void OnCollisionStay2D(Collision2D other)
    {
        onCollisionEnter(other);
    }
    void OnCollisionExit2D(Collision2D other)
    {
        onCollisionExit(other);
    }

    public event Action<Collision2D> onCollisionEnter = other => { };
    public event Action<Collision2D> onCollisionExit = other => { };
}

public static class Tags {
    public static string ground = "Ground";
}
