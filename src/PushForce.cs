/*
 * Pushes any entering collider tagged Player upward by adding power along Vector2.up to its
 * Rigidbody2D, logging each step.
 */
using UnityEngine;

public class PushForce : MonoBehaviour
{
    public float power = 50f;

    void Start()
    {
        Debug.Log("Debug on");
    }

    void OnTriggerEnter2D(Collider2D player)
    {
        Debug.Log("OnTriggerEnter works");
        if (player.tag == "Player")
        {
            Debug.Log("Tag is correct");
            player.GetComponent<Rigidbody2D>().AddForce(Vector2.up * power);
        }
    }
}
