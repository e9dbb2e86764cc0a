/*
 * Rotates the object every frame by speed degrees about both X and Z.
 */
using UnityEngine;

public class ProjControl: MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Rotate(new Vector3(speed, 0, speed));
    }
}
