/*
 * Bobs this child object up and down around its local origin while the parent companion is
 * following.
 */
using UnityEngine;

public class RagnarWave : MonoBehaviour
{
    public Ragnar ragnar;

    [HideInInspector]
    private float amplitude = 0.25f;

    [HideInInspector]
    private float speed = 2.0f;

    private void Awake()
    {
        // The companion must be on the direct parent.
        ragnar = transform.parent.GetComponent<Ragnar>();
    }

    private void LateUpdate()
    {
        if (ragnar.following)
        {
            // A sine with amplitude 0.25 and speed 2 rad/s completes one bob every π ≈ 3.14
            // seconds. When following stops, the object holds its last offset.
            Vector3 newPosition = new Vector3(0, Mathf.Sin(Time.time * speed) * amplitude, 0);
            transform.localPosition = newPosition;
        }
    }
}	
